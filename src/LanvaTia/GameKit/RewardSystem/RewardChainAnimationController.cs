using System;
using System.Collections.Generic;
using Zenject;
using LanvaTia.App.Core;
using LanvaTia.GameKit.VirtualGoods;

namespace LanvaTia.GameKit.RewardSystem
{
	/// <summary>
	/// Plays queued reward animations: a grant as a row of toasts, one item after another, or grants
	/// as a chain of chest popups. The callback runs once the last one is hidden.
	/// </summary>
	public class RewardChainAnimationController : AbstractGameSystem
	{
		[Inject] ModuleManager _moduleManager;
		[Inject] GameItemDatabase _itemDatabase;

		public void StartToastNotification(BundleCacheAnimationData data, Action onCompleted)
		{
			ShowToast(data.Bundles, 0, onCompleted);
		}

		void ShowToast(List<RewardCacheAnimationData> rewards, int index, Action onCompleted)
		{
			if (index >= rewards.Count)
			{
				onCompleted.Do();
				return;
			}

			RewardCacheAnimationData reward = rewards[index];
			GameItem item = _itemDatabase.GetItemWithId(reward.ItemId);
			string description = item != null && item.Meta != null ? item.Meta.name : reward.ItemId;
			_moduleManager.Show(Notifications.ToastNotification, (int)reward.Quantity, description, reward.ItemId)
				.OnHide(() => ShowToast(rewards, index + 1, onCompleted));
		}

		/// <summary>
		/// A grant queued without its bundle is shown as a popup of its items alone.
		/// </summary>
		public void StartChainAnimation(List<BundleCacheAnimationData> data, Action onCompleted)
		{
			List<ChestAnimationInfo> chests = new List<ChestAnimationInfo>();
			foreach (BundleCacheAnimationData bundle in data)
			{
				ChestAnimationInfo chest = bundle as ChestAnimationInfo;
				if (chest == null)
				{
					chest = new ChestAnimationInfo(new Reward.RewardBundle(), new List<Reward.Reward>());
					foreach (RewardCacheAnimationData item in bundle.Bundles)
					{
						Reward.Reward reward = new Reward.Reward();
						reward.RewardId = item.ItemId;
						reward.ForceSetItemQuantity(item.Quantity);
						chest.rewards.Add(reward);
					}
				}
				chests.Add(chest);
			}
			_moduleManager.Show(Dialogs.ChestAnimation, chests).OnHide(() => onCompleted.Do());
		}
	}
}
