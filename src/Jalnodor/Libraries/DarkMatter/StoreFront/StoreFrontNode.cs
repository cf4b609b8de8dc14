using UnityEngine;
using System;
using System.Collections;
using Jalnodor.Libraries.DarkMatter.Chronos;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	[CreateAssetMenu(fileName = "StoreFront", menuName = "Managers/StoreFront")]
	public class StoreFrontNode : HiveDrone
	{
		[NonSerialized]
		float m_ProcessProgress = 0.0f;

		public override float processProgress
		{
			get
			{
				return m_ProcessProgress;
			}
		}

		// Do Stuff Here that must be done Immediately
		// This is Equivalent to Awake
		public override void PreInitialize()
		{
			// PreInitialize registers this instance as StoreFront.Instance, which ProcessNode
			// relies on.
			var storefront = new StoreFront(StartCoroutine);
			storefront.PreInitialize();
		}

		// Do Stuff Here that must be done after PreInitialize that will initialize dependent systems
		// This is a coroutine, and it must return at least once.  This will not proceed until all nodes are Preinitialized
		public override IEnumerator ProcessNode(bool isRetrying)
		{
			// The single yield lets the node system see progress move from zero to one across at
			// least one frame.
			m_ProcessProgress = 0.0f;

			// Initialize StoreFront
			StoreFront.Instance.InitializeFromManifest();

			yield return null;

			m_ProcessProgress = 1.0f;
		}

		// References to other nodes this node depends on
		public override Type[] typeDependencies
		{
			get
			{
				// StoreFront depends on GameService and Chronosmanager
				return new Type[] { typeof(GameServiceNode), typeof(ChronosNode) };
			}
		}
	}
}
