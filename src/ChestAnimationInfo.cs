using System.Collections.Generic;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;

/// <summary>
/// A bundle and the rewards drawn from it, queued for the chest popup.
/// </summary>
public class ChestAnimationInfo : BundleCacheAnimationData
{
	public RewardBundle rewardBundle;
	public List<Reward> rewards = new List<Reward>();

	public ChestAnimationInfo()
	{
	}

	public ChestAnimationInfo(RewardBundle rewardBundle, List<Reward> rewards)
	{
		this.rewardBundle = rewardBundle;
		this.rewards = rewards;
	}
}
