namespace LanvaTia.GameKit.RewardSystem.Reward
{
	/// <summary>
	/// A fixed quantity of one item, given without a draw.
	/// </summary>
	public class SimpleReward
	{
		public string rewardId;
		public int quantity;
	}
}
