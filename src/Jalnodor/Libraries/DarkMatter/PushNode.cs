/*
 * Hive drone that initializes the Push singleton during the startup queue, after any
 * GameServiceNode has completed. ProcessNode starts Push.Initialize, waits until its promise
 * settles, and on success registers Push with DarkMatter. A failure is only logged, and the node
 * still finishes with progress 1.
 */
using System;
using System.Collections;
using UnityEngine;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;

namespace Jalnodor.Libraries.DarkMatter
{
    [Serializable]
    [CreateAssetMenu(menuName = "Managers/DarkMatter/Push", fileName = "Push")]
    public class PushNode : HiveDrone 
    {	
        public override void Reset()
        {
            base.Reset();
            // Discards the Push singleton as well, so a forced retry initializes a new one.
            Push.Reset();
            m_Progress = 0;
        }

        public override void PreInitialize()
        {
            Push.Instance.PreInitialize();
        }
        
        public override Type[] typeDependencies
        {
            // A new array on each read; the queue matches GameServiceNode and its subclasses.
            get{ return new Type[]{ typeof(GameServiceNode) };}
        }
        
        [NonSerialized]
        [Header("Android")]
        protected float m_Progress;

        public override IEnumerator ProcessNode(bool isRetrying)
        {
            m_Progress = 0f;
            // Set before calling Initialize, because Initialize returns promises that are already
            // resolved or rejected and their handlers run at once; setting it afterwards would
            // leave it true and the wait would never end.
            m_WaitingForSync = true;
	        Push.Instance.Initialize()
 	        	.Then((rsp) => { DarkMatter.Instance.setPushService(Push.Instance); m_WaitingForSync = false; } )
 	        	.Catch( ( err ) => { LogService.LogError( "PushNode err:" + err.Message); m_WaitingForSync = false; } );
            
            // Polled once a frame until either handler clears the flag.
            yield return new WaitWhile(()=> m_WaitingForSync);
            
	        m_Progress = 1f;
	        yield return null;
        }

        public override float processProgress
        {
            get 
	        {
		        return m_Progress;
            }
        }

        bool m_WaitingForSync = true;
    }
}
