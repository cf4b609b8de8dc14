using System;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// RewardItem defines what a player will receive for purchasing a product.
	/// </summary>
	public class RewardItem
	{
		/// <summary>
		/// The store does not award rewards; handlers of OnPurchaseSuccess must grant these.
		/// </summary>
		public string rewardType = string.Empty; // Refers to a specific in game currency/item type e.g. food, gold.
		public int amount;

		public override string ToString()
		{
			return String.Format("rewardType: {0}\namount: {1}", rewardType, amount);
		}
	}
}
