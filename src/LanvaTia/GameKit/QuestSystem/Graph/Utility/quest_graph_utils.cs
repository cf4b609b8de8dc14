/*
 * Provides a persistent host for starting and stopping coroutines from code that is not a
 * MonoBehaviour, plus quest-tagged console logging.
 */
using System.Collections;
using System.Diagnostics;
using UnityEngine;

namespace LanvaTia.GameKit.QuestSystem.Graph.Utility {
  internal class GraphCoroutineRunner : MonoBehaviour {
    public GraphCoroutineRunner() {
    }

    void Awake() {
      DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Created by the time the class is first used; Awake keeps the host object alive across scene
    /// loads.
    /// </summary>
    static GraphCoroutineRunner _instance = new GameObject("[QuestSystem]_CoroutineRunner").AddComponent<GraphCoroutineRunner>();

    public static Coroutine Run(IEnumerator method)  {
      return _instance.StartCoroutine(method);
    }

    public static void Stop(IEnumerator method)  {
      _instance.StopCoroutine(method);
    }

    public static void Stop(Coroutine routine)  {
      _instance.StopCoroutine(routine);
    }
  }

  internal static class DEBUG {
    /// <summary>
    /// Calls are dropped at build time unless the EnableDebugLog symbol is defined; the message is
    /// prefixed and coloured green with a rich-text tag.
    /// </summary>
    [Conditional("EnableDebugLog")]
    public static void LOG (string message) {
      message = "[QUEST SYSTEM] - " + message;
      message = string.Format("<color=green>{0}</color>", message);
      UnityEngine.Debug.Log(message);
    }

    [Conditional("EnableDebugLog")]
    public static void LOG_ERROR (string message) {
      message = "[QUEST SYSTEM] - " + message;
      UnityEngine.Debug.Log(message);
    }
  }
}
