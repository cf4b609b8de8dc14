using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using TinyJSON;

namespace LanvaTia.GameKit.RewardSystem
{
	/// <summary>
	/// Profile data: per presentation type, a queue (oldest first) of grants whose animation has not
	/// been shown yet.
	/// </summary>
	public class RewardAnimationCacheInventory : IProfileData
	{
		[Include]
		Dictionary<BundleRewardGiveType, List<BundleCacheAnimationData>> cache = new Dictionary<BundleRewardGiveType, List<BundleCacheAnimationData>>();

		public void EnqueueCacheBundle(BundleCacheAnimationData data, BundleRewardGiveType type)
		{
			List<BundleCacheAnimationData> queue;
			if (!cache.TryGetValue(type, out queue))
			{
				queue = new List<BundleCacheAnimationData>();
				cache[type] = queue;
			}
			queue.Add(data);
		}

		/// <summary>
		/// Removes and returns the oldest entry; null when there is none.
		/// </summary>
		public BundleCacheAnimationData DequeueCacheBundle(BundleRewardGiveType type)
		{
			BundleCacheAnimationData data = PeekCacheBundle(type);
			if (data != null)
			{
				cache[type].RemoveAt(0);
			}
			return data;
		}

		/// <summary>
		/// Removes and returns every entry, oldest first.
		/// </summary>
		public List<BundleCacheAnimationData> DequeueAllCacheBundle(BundleRewardGiveType type)
		{
			List<BundleCacheAnimationData> result = new List<BundleCacheAnimationData>();
			List<BundleCacheAnimationData> queue;
			if (cache.TryGetValue(type, out queue))
			{
				result.AddRange(queue);
				queue.Clear();
			}
			return result;
		}

		public BundleCacheAnimationData PeekCacheBundle(BundleRewardGiveType type)
		{
			List<BundleCacheAnimationData> queue;
			if (cache.TryGetValue(type, out queue) && queue.Count > 0)
			{
				return queue[0];
			}
			return null;
		}

		public bool HasCacheBundle(BundleRewardGiveType type)
		{
			return PeekCacheBundle(type) != null;
		}
	}
}
