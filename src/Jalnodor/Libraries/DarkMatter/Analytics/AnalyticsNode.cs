/*
 * Drives a serialized AnalyticsAPI from this node's lifecycle. PreInitialize and ProcessNode set
 * the API up, and the pause, quit, Update and LateUpdate hooks pass straight through to it. The
 * node declares GameServiceNode as its dependency and reports its progress through m_Progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using UnityEngine;

namespace Jalnodor.Libraries.DarkMatter.Analytics
{
	/// <summary>
	/// Analytics node.
	/// </summary>
	/// <remarks>
	/// Dependncies:
	/// GameServicesNode(required)
	/// </remarks>
	[Serializable]
	[CreateAssetMenu(menuName = "Managers/DarkMatter/Analytics", fileName = "Analytics")]
	public class AnalyticsNode : HiveDrone
	{
		[SerializeField]
		private AnalyticsAPI m_AnalyticsAPI;

		/// <summary>
		/// The m_ progress.
		/// </summary>
		[NonSerialized]
		private float m_Progress;

		public override float processProgress {
			get {
				return m_Progress;
			}
		}

		public override void PreInitialize()
		{
            // m_AnalyticsAPI must be assigned in the asset; if it is null, this and every
            // pass-through hook throw.
            m_AnalyticsAPI.PreInitialize();
        }

		/// <summary>
		/// Process node.
		/// </summary>
		/// <param name="isRetrying">If set to <c>true</c> is retrying.</param>
		public override IEnumerator ProcessNode (bool isRetrying)
		{
			m_Progress = 0f;
			// The node's own StartCoroutine is passed in so the API can start coroutines through
			// this node.
			m_AnalyticsAPI.Initialize (StartCoroutine);
			m_Progress = 1f;
			// Progress is already 1 before this single yield, so the coroutine ends after one
			// frame.
			yield return null;
		}

		public override Type[] typeDependencies {
			get {
				return new Type[]{ typeof(GameServiceNode) };
			}
		}

		public override void OnApplicationPause(bool pauseState)
		{
			m_AnalyticsAPI.OnApplicationPause ( pauseState );
		}

		public override void OnApplicationQuit()
		{
			m_AnalyticsAPI.OnApplicationQuit ();
		}

		public override void Update()
		{
			m_AnalyticsAPI.Update ();
		}

		public override void LateUpdate()
		{
			m_AnalyticsAPI.LateUpdate ();
		}
	}
}
