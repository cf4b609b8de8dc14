using System.Collections.Generic;
using UnityEngine;
using LanvaTia.GameKit.RewardSystem.Reward;

namespace LanvaTia.GameKit.RewardSystem
{
	public static class RewardManagerExt
	{
		public const string GEM_ID = "Gem";

		/// <summary>
		/// What a bundle looks like on a button or a cell: a chest shows its chest icon, any other
		/// bundle its first reward's icon and largest quantity.
		/// </summary>
		public class DisplayBundle
		{
			public Sprite icon;
			public string quanity = string.Empty;
			public bool isGem;
			public bool isChest;
		}

		/// <summary>
		/// An unknown or empty bundle gives no icon and no quantity.
		/// </summary>
		public static DisplayBundle GetDisplayBundle(this RewardManager rewardManager, string bundleId)
		{
			DisplayBundle display = new DisplayBundle();
			RewardBundle bundle = rewardManager.GetBundle(bundleId);
			if (bundle == null)
			{
				return display;
			}

			if (bundle.IsChest)
			{
				display.isChest = true;
				display.icon = rewardManager.itemDatabase.GetCurrencyIcon(bundle.chestType);
				return display;
			}

			List<Reward.Reward> rewards = bundle.GetRewards(true);
			if (rewards.Count > 0)
			{
				Reward.Reward reward = rewards[0];
				display.icon = rewardManager.itemDatabase.GetCurrencyIcon(reward.RewardId);
				display.quanity = reward.MaxQuantity.ToString();
				display.isGem = reward.RewardId == GEM_ID;
			}
			return display;
		}
	}
}
