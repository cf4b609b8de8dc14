using Jalnodor.Libraries.DarkMatter.Nucleus.DependencyQueue;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using UnityEngine;
using Zenject;

namespace Nucleus.Hive
{
	[CreateAssetMenu(menuName = "Managers/HiveExtension", fileName = "Hive")]
	public class HiveManagerExtension : HiveManager
	{
		[Inject] private DiContainer _diContainer;

		/// <summary>
		/// everything is zinjectable when start
		/// </summary>
		public override void Initialize()
		{
			foreach (HiveDrone node in nodes)
			{
				// Drones are injected before base.Initialize so their injected fields are set
				// before the base initialization runs.
				_diContainer.Inject(node);
			}
			
			base.Initialize();
		}

		/// <summary>
		/// Check retry queue when bootstrap
		/// </summary>
		/// <param name="forceReloadAll"></param>
		public override void RetryQueue(bool forceReloadAll = false)
		{
			base.RetryQueue(forceReloadAll);
			// Progress is tracked on the runner's coroutine after the base has re-queued the
			// retries.
			DependencyRunner.instance.StartCoroutine(CalculateProgress());
		}
	}
}
