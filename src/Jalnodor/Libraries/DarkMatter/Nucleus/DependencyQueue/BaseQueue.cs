/*
 * Base for queue assets that put themselves in a shared static list when Unity enables them and
 * take themselves out on disable or destroy. DependencyRunner walks that list to forward
 * Initialize, Update, LateUpdate, pause and quit, so a queue gets these calls only while it is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue
{
    public abstract class BaseQueue : ScriptableObject
    {
        static List<BaseQueue> m_Queues = new List<BaseQueue>();

        public static List<BaseQueue> queues
        {
            get { return m_Queues; }
            set { m_Queues = value; }
        }


        protected virtual void OnEnable()
        {
            // Keeps the asset loaded when nothing references it, so unused-asset cleanup doesn't
            // unload it and drop it from the list.
            hideFlags = HideFlags.DontUnloadUnusedAsset;

            // Guards against a second entry when OnEnable runs again on the same asset.
            if (!m_Queues.Contains(this))
            {
                m_Queues.Add(this);
            }
        }


        protected virtual void OnDestroy()
        {
            if (m_Queues.Contains(this))
            {
                m_Queues.Remove(this);
            }
        }


        protected virtual void OnDisable()
        {
            if (m_Queues.Contains(this))
            {
                m_Queues.Remove(this);
            }
        }


        public abstract void Initialize();
        public abstract void Update();
        public abstract void LateUpdate();


        public virtual void OnApplicationQuit()
        {
        }


        public virtual void OnApplicationPause(bool pauseStatus)
        {
        }
    }
}
