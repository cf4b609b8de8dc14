/*
 * Runs a list of nodes as coroutines, starting each one as soon as all its dependencies are
 * complete, so independent nodes overlap. Initialize links dependencies by type, calls
 * PreInitialize on every node, then calls CheckDependencyRoutines. Each finished node is marked
 * complete and calls CheckDependencyRoutines again, which starts any nodes now unblocked and, when
 * all are complete, stops the timer and calls OnQueueComplete. Nodes caught in a dependency cycle
 * never start, so such a queue never completes. Per-frame and application events are passed to
 * every node in list order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;

namespace Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue
{
    /// <summary>Depdency based queue in which nodes can be processed in parallel</summary>
    public abstract class DependencyQueue<T> : BaseQueue where T : DependencyNode
    {
        /// <summary>
        /// Serialized node list; its order decides which ready nodes start first and the order of
        /// forwarded events.
        /// </summary>
        [SerializeField] private List<T> m_Nodes = new List<T>();

        [NonSerialized]
        private bool m_IsRetrying;
        
        [NonSerialized]
        private bool m_QueueComplete = false;

        /// <summary>
        /// Times a full pass from StartProcessingQueue to completion; it is reset and restarted on
        /// every retry.
        /// </summary>
        [NonSerialized]
        private System.Diagnostics.Stopwatch queueStopwatch = new System.Diagnostics.Stopwatch();

        public bool queueComplete { get { return m_QueueComplete; } }
        public List<T> nodes
        {
            get { return m_Nodes; }
            set { m_Nodes = value; }
        }


        protected override void OnEnable()
        {
            m_QueueComplete = false;
            base.OnEnable();
        }


        protected override void OnDisable()
        {
            base.OnDisable();
        }


        /// <summary>
        /// Re-links when the asset is edited in the editor, so the serialized dependency lists
        /// match the current nodes.
        /// </summary>
        public void OnValidate()
        {
            LinkDependencyNodes();
        }


        /// <summary>
        /// Linking comes first so dependency lists are current, and every node gets PreInitialize
        /// before any ProcessNode can start.
        /// </summary>
        public override void Initialize()
        {
            LinkDependencyNodes();
            for (int nodeIndex = 0; nodeIndex < m_Nodes.Count; ++nodeIndex)
            {
                m_Nodes[nodeIndex].PreInitialize();
            }

            m_IsRetrying = false;
            StartProcessingQueue();
        }
        
        
        /// <summary>
        /// Without forceReloadAll, completed nodes are skipped and nodes already marked started
        /// stay started, so only nodes that never started get launched; every ProcessNode called
        /// from here gets isRetrying true.
        /// </summary>
        public virtual void RetryQueue(bool forceReloadAll = false)
        {
            m_IsRetrying = true;
            m_QueueComplete = false;
            
            if (forceReloadAll)
            {
                foreach (DependencyNode node in nodes)
                {
                    node.Reset();
                }
            }

            StartProcessingQueue();
        }


        private void StartProcessingQueue()
        {
            LogService.LogVerbose("<color=green>DarkMatter.Hive:: Queue processing started.</color>");
            queueStopwatch.Reset();
            queueStopwatch.Start();
            CheckDependencyRoutines();
        }


        /// <summary>
        /// Makes one pass over all nodes; it is called at the start and again each time a node
        /// finishes.
        /// </summary>
        public void CheckDependencyRoutines()
        {
            // This local shadows the queueComplete property; it turns false as soon as any node is
            // still incomplete.
            bool queueComplete = true;

            for (int nodeIndex = 0; nodeIndex < nodes.Count; ++nodeIndex)
            {
                DependencyNode node = nodes[nodeIndex];
            
                if (!node.isComplete)
                {
                    // Example: if B depends on A, the first pass starts only A, and A's completion
                    // triggers the pass that starts B.
                    if (node.dependenciesComplete && !node.hasStarted)
                    {
                        StartCoroutine(CreateNodeProcessCallbackRoutine(node));
                    }
                
                    queueComplete = false;
                }
            }

            if (queueComplete)
            {
                m_QueueComplete = true;
                queueStopwatch.Stop();
                LogService.LogVerbose("<color=lime>DarkMatter.Hive:: Queue finished processing all nodes in " + queueStopwatch.Elapsed.TotalSeconds.ToString("0.000") + " seconds.</color>");
                OnQueueComplete();
            }
        }


        /// <summary>
        /// Wraps one node's run: marks it started, waits for ProcessNode, logs the time, marks it
        /// complete and rechecks the queue.
        /// </summary>
        private IEnumerator CreateNodeProcessCallbackRoutine(DependencyNode node)
        {
            // Set before the first yield; StartCoroutine runs the routine up to that yield at
            // once, so a later pass in the same call chain won't start this node twice.
            node.hasStarted = true;
            System.Diagnostics.Stopwatch nodeStopwatch = new System.Diagnostics.Stopwatch();
            LogService.LogVerbose("<color=green>DarkMatter.Hive:: Started Node: " + node.name + " </color>");
            nodeStopwatch.Start();
            // The node counts as complete once its ProcessNode coroutine ends, whatever that
            // coroutine did.
            yield return StartCoroutine(node.ProcessNode(m_IsRetrying));
            nodeStopwatch.Stop();
            LogService.LogVerbose("<color=lime>DarkMatter.Hive:: Completed Node: " + node.name + " (Time to process: " + nodeStopwatch.Elapsed.TotalSeconds.ToString("0.000") + ")</color>");
            node.isComplete = true;
            // Completion is recorded before the recheck, so nodes waiting on this one can start in
            // this pass.
            CheckDependencyRoutines();
        }


        public override void Update()
        {
            for (int i = 0; i < m_Nodes.Count; ++i)
            {
                m_Nodes[i].Update();
            }
        }


        public override void LateUpdate()
        {
            for (int i = 0; i < m_Nodes.Count; ++i)
            {
                m_Nodes[i].LateUpdate();
            }
        }


        /// <summary>
        /// All queue coroutines run on the shared DependencyRunner object.
        /// </summary>
        protected virtual Coroutine StartCoroutine(IEnumerator routine)
        {
            return DependencyRunner.instance.StartCoroutine(routine);
        }



        public override void OnApplicationQuit()
        {
            for (int i = 0; i < m_Nodes.Count; ++i)
            {
                m_Nodes[i].OnApplicationQuit();
            }
        }


        public override void OnApplicationPause(bool pauseStatus)
        {
            for (int i = 0; i < m_Nodes.Count; ++i)
            {
                m_Nodes[i].OnApplicationPause(pauseStatus);
            }
        }


        /// <summary>
        /// For each non-null node, rebuilds its dependency list from the other non-null nodes in
        /// the queue. Example: a node declaring GameServiceNode gets every node of that type or a
        /// subclass; a declared type with no match adds nothing, so the node doesn't wait.
        /// </summary>
        public void LinkDependencyNodes()
        {
            for (int nodeIndex = 0; nodeIndex < nodes.Count; ++nodeIndex)
            {
	            if (nodes[nodeIndex] != null)
	            {
	                // Clearing first stops repeated calls from OnValidate and Initialize from
	                // piling up duplicates.
	                nodes[nodeIndex].dependenciesNodes.Clear();
	                
		            foreach (Type type in nodes[nodeIndex].typeDependencies)
		            {
		                for (int dependencyIndex = 0; dependencyIndex < nodes.Count; ++dependencyIndex)
			            {
		                    if (nodes[dependencyIndex] != null)
		                    {
				                // A node never depends on itself, even when it matches its own
				                // declared type; otherwise it would wait forever.
				                if (nodeIndex == dependencyIndex)
					            {
					                continue;
					            }
	
					            if (type.IsAssignableFrom(nodes[dependencyIndex].GetType()))
					            {
					                nodes[nodeIndex].dependenciesNodes.Add(nodes[dependencyIndex]);
					            }    
		                    }
			            }
		            }
	            }
            }
        }


        public void FindNodes()
        {
        }


        /// <summary>
        /// Called each time a pass finds every node complete, including after a retry.
        /// </summary>
        protected abstract void OnQueueComplete();
    }
}
