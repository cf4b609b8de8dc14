namespace LanvaTia.GameKit.RewardSystem
{
	/// <summary>
	/// One granted item waiting for its reward animation.
	/// </summary>
	public class RewardCacheAnimationData
	{
		public string ItemId;
		public long Quantity;
	}
}
