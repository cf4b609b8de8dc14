/*
 * Creates one hidden GameObject at startup whose component hosts all dependency coroutines and
 * drives the registered queues. Unity calls CreateRunner through RuntimeInitializeOnLoadMethod,
 * which by default runs after the first scene loads; it initializes every queue in
 * BaseQueue.queues at that moment. From then on Update, LateUpdate, quit and pause messages are
 * passed to each registered queue in list order.
 */
using UnityEngine;
using System;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue
{
    public class DependencyRunner : MonoBehaviour
    {
        static DependencyRunner m_Instance;

        public static DependencyRunner instance
        {
            get { return m_Instance; }
        }


        [RuntimeInitializeOnLoadMethod]
        static void CreateRunner()
        {
            // A second call keeps the existing runner.
            if (m_Instance == null)
            {
                var dependencyGameObjectPlayer = new GameObject("Runner");
                m_Instance = dependencyGameObjectPlayer.AddComponent<DependencyRunner>();
                dependencyGameObjectPlayer.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector;
                // Keeps the runner and the coroutines it hosts alive across scene loads.
                DontDestroyOnLoad(dependencyGameObjectPlayer);
                // Runs after m_Instance is set, because queue Initialize starts coroutines through
                // DependencyRunner.instance.
                m_Instance.Initialize();
            }
        }


        private void Initialize()
        {
            // Only queues registered when the runner is created are initialized; a queue enabled
            // later still gets Update calls but no Initialize from here.
            for (int queueIndex = 0; queueIndex < BaseQueue.queues.Count; ++queueIndex)
            {
                BaseQueue queue = BaseQueue.queues[queueIndex];
                queue.Initialize();
            }
        }


        private void Update()
        {
            for (int queueIndex = 0; queueIndex < BaseQueue.queues.Count; ++queueIndex)
            {
                BaseQueue queue = BaseQueue.queues[queueIndex];
                queue.Update();
            }
        }


        private void LateUpdate()
        {
            for (int queueIndex = 0; queueIndex < BaseQueue.queues.Count; ++queueIndex)
            {
                BaseQueue queue = BaseQueue.queues[queueIndex];
                queue.LateUpdate();
            }
        }


        private void OnApplicationQuit()
        {
            for (int queueIndex = 0; queueIndex < BaseQueue.queues.Count; ++queueIndex)
            {
                BaseQueue queue = BaseQueue.queues[queueIndex];
                queue.OnApplicationQuit();
            }
        }


        private void OnApplicationPause(bool pauseStatus)
        {
            for (int queueIndex = 0; queueIndex < BaseQueue.queues.Count; ++queueIndex)
            {
                BaseQueue queue = BaseQueue.queues[queueIndex];
                queue.OnApplicationPause(pauseStatus);
            }
        }
    }
}
