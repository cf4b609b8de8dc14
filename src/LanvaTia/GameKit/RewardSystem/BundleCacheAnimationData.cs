using System.Collections.Generic;

namespace LanvaTia.GameKit.RewardSystem
{
	/// <summary>
	/// The items of one grant, shown together by one reward animation.
	/// </summary>
	public class BundleCacheAnimationData
	{
		public List<RewardCacheAnimationData> Bundles = new List<RewardCacheAnimationData>();
	}
}
