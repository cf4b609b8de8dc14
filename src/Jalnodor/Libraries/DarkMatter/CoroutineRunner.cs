using System.Collections;
using UnityEngine;

namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// Runs coroutines for plain classes on a hidden, scene-independent CR object made on first use.
    /// </summary>
    public static class CoroutineRunner
    {
        private static CR s_Runner;

        public static Coroutine RunCoroutine(IEnumerator routine)
        {
            if (s_Runner == null)
            {
                var runnerObject = new GameObject("CoroutineRunner");
                runnerObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
                Object.DontDestroyOnLoad(runnerObject);
                s_Runner = runnerObject.AddComponent<CR>();
            }
            return s_Runner.StartCoroutine(routine);
        }
    }
}
