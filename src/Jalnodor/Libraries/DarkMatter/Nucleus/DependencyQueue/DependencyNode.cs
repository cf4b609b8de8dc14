/*
 * Base for one unit of work in a dependency queue, with the prerequisite nodes it waits on and
 * started/complete flags. The queue runs ProcessNode as a coroutine once every prerequisite is
 * complete. The flags are NonSerialized and cleared in OnEnable, so each load starts fresh, while
 * the dependency list is serialized with the asset. Coroutines go through the shared
 * DependencyRunner because a ScriptableObject has no StartCoroutine of its own.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue
{
    public abstract class DependencyNode : ScriptableObject
    {
        [NonSerialized]
        private bool m_ProcessComplete;

        [NonSerialized]
        private bool m_ProcessStarted;

        [SerializeField]
        private List<DependencyNode> m_DependenciesNodes = new List<DependencyNode>();


        public bool isComplete
        {
            get { return m_ProcessComplete; }
            set { m_ProcessComplete = value; }
        }


        public bool hasStarted
        {
            get { return m_ProcessStarted; }
            set { m_ProcessStarted = value; }
        }


        /// <summary>
        /// True for an empty list; a node is ready only when every linked dependency has isComplete
        /// set.
        /// </summary>
        public bool dependenciesComplete
        {
            get
            {
                foreach (DependencyNode dependency in m_DependenciesNodes)
                {
                    if (!dependency.isComplete)
                    {
                        return false;
                    }
                }

                return true;
            }
        }


        public virtual List<DependencyNode> dependenciesNodes
        {
            get { return m_DependenciesNodes; }
            set { m_DependenciesNodes = value; }
        }


        /// <summary>
        /// Clearing both flags lets CheckDependencyRoutines start the node again; RetryQueue calls
        /// this on every node when forceReloadAll is true.
        /// </summary>
        public virtual void Reset()
        {
            m_ProcessComplete = false;
            m_ProcessStarted = false;
        }

        public virtual void PreInitialize()
        {
            
        }

        /// <summary>
        /// isRetrying is the queue's flag: false from Initialize, true from RetryQueue.
        /// </summary>
        public abstract IEnumerator ProcessNode(bool isRetrying);


        /// <summary>
        /// Types this node waits on; LinkDependencyNodes fills dependenciesNodes with every other
        /// node in the queue whose type is assignable to one of them. The empty default means the
        /// node can start at once.
        /// </summary>
        public virtual Type[] typeDependencies
        {
            get
            {
                return Type.EmptyTypes;
            }
        }


        protected virtual void OnEnable()
        {
            m_ProcessStarted = false;
            m_ProcessComplete = false;
        }


        public virtual void Update()
        {
        }


        public virtual void LateUpdate()
        {
        }


        public virtual void OnApplicationPause(bool pauseStates)
        {
        }


        public virtual void OnApplicationQuit()
        {
        }

        /// <summary>
        /// Needs DependencyRunner.instance, which is set only once the runner has been created at
        /// startup.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return DependencyRunner.instance.StartCoroutine(routine);
        }
    }
}
