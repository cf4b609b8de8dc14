using System.Collections.Generic;
using System.Linq;
using TinyJSON;

namespace LanvaTia.GameKit.RewardSystem.Reward
{
	/// <summary>
	/// A reward bundle from GameRewardConfig: its tiers are drawn in order by RewardManager. A chest
	/// bundle is shown opening in a popup.
	/// </summary>
	public class RewardBundle
	{
		[Include] public string bundleId;
		[Include] public string chestType;
		[Include] public List<RewardTier> rewardTiers = new List<RewardTier>();
		[Include] bool isChest;
		[Include] string bundleDescription;

		public string BundleId
		{
			get { return bundleId; }
		}

		public bool IsChest
		{
			get { return isChest; }
		}

		public string BundleDescription
		{
			get { return bundleDescription; }
		}

		public List<RewardTier> GetRewardTiers
		{
			get { return rewardTiers; }
		}

		/// <summary>
		/// Every reward of every tier, in order; activeOnly leaves out the inactive ones.
		/// </summary>
		public List<Reward> GetRewards(bool activeOnly)
		{
			return rewardTiers.SelectMany(x => x.Rewards).Where(x => x != null && (!activeOnly || x.Active)).ToList();
		}

		public void SetRewardActive(string rewardId, bool isActive)
		{
			foreach (Reward reward in GetRewards(false))
			{
				if (reward.RewardId == rewardId)
				{
					reward.Active = isActive;
				}
			}
		}
	}
}
