/*
 * Dependency queue asset of HiveDrone nodes, held as one static instance, that publishes weighted
 * overall progress each frame and raises an event when every drone has finished. Initialize starts
 * the base queue, then a coroutine on DependencyRunner that averages each drone's processProgress
 * by its processWeight and reports it until queueComplete is true. Both events are exposed through
 * add/remove wrappers over private delegate fields.
 */
using System;
using UnityEngine;
using UnityEngine.Scripting;
using System.Collections;
using System.Collections.Generic;
using Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue;


namespace Jalnodor.Libraries.DarkMatter.Nucleus.Hive
{
    [Serializable]
    [CreateAssetMenu(menuName = "Managers/Hive", fileName = "Hive")]
    [Preserve]
    public class HiveManager : DependencyQueue<HiveDrone>
    {
        /// <summary>
        /// Set by the first HiveManager to be enabled; read through instance.
        /// </summary>
        public static HiveManager m_Instance;

        public static HiveManager instance
        {
            get { return m_Instance; }
        }

        [SerializeField] string m_BundleVersion = string.Empty;
        public string bundleVersion { get { return m_BundleVersion; } }
        [SerializeField] string m_ProductName = string.Empty;
        public string productName { get { return m_ProductName; } }

        HiveInitializtionCompleteDelegate m_OnInitializationComplete;
        HiveProcessesProgressDelegate m_OnProcessProgressUpdated;

        public event HiveInitializtionCompleteDelegate onInitializationComplete
        {
            add { m_OnInitializationComplete += value; }
            remove { m_OnInitializationComplete -= value; }
        }


        public event HiveProcessesProgressDelegate onProcessProgressUpdated
        {
            add { m_OnProcessProgressUpdated += value; }
            remove { m_OnProcessProgressUpdated -= value; }
        }

        protected override void OnEnable ()
        {
            // A second enabled HiveManager throws before base.OnEnable, so it is never added to
            // the queue list.
            if (m_Instance == null)
            {
                m_Instance = this;
            }
            else
            {
                throw new Exception("There is already an Instance set for HiveManager. Please delete the second one");
            }

            base.OnEnable();
            RefreshProjectSettings();
        }


        public void RefreshProjectSettings()
        {
        }


        public override void Initialize()
        {
            base.Initialize();
            // Started after base.Initialize, so the first report already reflects nodes that began
            // running.
            DependencyRunner.instance.StartCoroutine(CalculateProgress());
        }


        protected virtual IEnumerator CalculateProgress()
        {
            // Summed once, so the divisor uses only the nodes present when progress tracking
            // starts.
            float totalWeight = 0;

            // sum up weights
            foreach (HiveDrone node in nodes)
            {
                totalWeight += node.processWeight;
            }

            do
            {
                // calculate weighted progressum
                float progress = 0f;

                foreach (HiveDrone node in nodes)
                {
                    // Example: weights 1 and 3 with progress 1.0 and 0.5 give (1 + 1.5) / 4 =
                    // 0.625.
                    progress += node.processProgress * node.processWeight;
                }

                // calculate total progress
                progress /= totalWeight;
                // Keeps the reported value within 0 to 1 even if a drone reports outside that
                // range.
                progress = Mathf.Clamp01(progress);
                OnProgressUpdated(progress);
                // One report per frame; the condition is tested after the yield, so the loop ends
                // without another report once the queue has completed.
                yield return new WaitForEndOfFrame();
            }
            while (!queueComplete);
        }


        protected virtual void OnProgressUpdated(float progress)
        {
            // Skipped when there are no subscribers.
            if (m_OnProcessProgressUpdated != null)
            {
                m_OnProcessProgressUpdated(progress);
            }
        }


        protected override void OnQueueComplete()
        {
            // Raised from the final queue pass, once every drone is complete.
            if (m_OnInitializationComplete != null)
            {
                m_OnInitializationComplete();
            }
        }
    }
}
