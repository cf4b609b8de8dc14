/*
 * Shows what each queued chest gave, one reward at a time, and then closes itself. OnShow starts a
 * coroutine over the list it was given. For each entry, the coroutine sets the chest icon, then
 * steps through that entry's rewards and updates the icon, name and quantity for each. It pauses
 * between rewards and calls Hide once every entry is done.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;

/// <summary>
/// Dialogs.ChestAnimation, shown with a List of ChestAnimationInfo: each chest in turn, then each of
/// its rewards for _timePerReward seconds. Hides itself after the last one.
/// </summary>
public class ChestAnimationPopup : BaseDialog
{
	[SerializeField] private Image _chestIcon;
	[SerializeField] private Image _rewardIcon;
	[SerializeField] private TextMeshProUGUI _rewardName;
	[SerializeField] private TextMeshProUGUI _rewardQuantity;
	[SerializeField] private float _timePerReward = 1f;

	[Inject]
	GameItemDatabase _itemDatabase;

	public override void OnShow(params object[] args)
	{
		base.OnShow(args);
		// args[0] must be a List<ChestAnimationInfo>; anything else makes the cast throw here.
		StartCoroutine(ShowChests((List<ChestAnimationInfo>)args[0]));
	}

	IEnumerator ShowChests(List<ChestAnimationInfo> chests)
	{
		foreach (ChestAnimationInfo chest in chests)
		{
			// A null bundle or a bundle that is not a chest hides the chest icon, and its rewards
			// are still shown.
			bool isChest = chest.rewardBundle != null && chest.rewardBundle.IsChest;
			_chestIcon.sprite = isChest ? _itemDatabase.GetCurrencyIcon(chest.rewardBundle.chestType) : null;
			_chestIcon.gameObject.SetActive(isChest);

			foreach (Reward reward in chest.rewards)
			{
				GameItem item = _itemDatabase.GetItemWithId(reward.RewardId);
				_rewardIcon.sprite = _itemDatabase.GetCurrencyIcon(reward.RewardId);
				_rewardName.text = item != null && item.Meta != null ? item.Meta.name : reward.RewardId;
				_rewardQuantity.text = "x" + reward.GetItemQuantity(true);
				// The wait uses real time, so it still runs out when Time.timeScale is 0.
				yield return new WaitForSecondsRealtime(_timePerReward);
			}
		}
		// An empty list, or entries with no rewards, reach Hide without waiting at all.
		Hide();
	}
}
