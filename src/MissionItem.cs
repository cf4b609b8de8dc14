/*
 * Shows one side-mission row and runs its animations. Initialize draws the bar at the old
 * progress, UpdateProgress animates it to the current value, and Complete either grants a
 * non-chest reward bundle (with a flying-gem or overlay animation) or only plays the overlay for
 * chests. Every path ends by calling the caller's callback with this item and its view data. The
 * callback usually comes after a fade, not during the call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;

/// <summary>
/// A snapshot of one mission for display. NextMission, when set, is the mission that replaces this
/// row after it completes.
/// </summary>
public class MissionItemViewData
{
	public int Index;
	public string MissionName;
	public string MissionDescription;
	public float MissionOldProgress;
	public float MissionProgress;
	public float MissionTarget;
	public string RewardType;
	public float RewardQuantity;
	public string RewardBundleId;
	public bool Completed;
	public bool Cancelled;

	public MissionItemViewData NextMission;
}

public class MissionItem : MonoBehaviour
{
	private const string SIDE_MISSION_COMPLETE_KEY = "smc";
	private const string GEM_REWARD_ID = "Gem";

	[SerializeField] private TextMeshProUGUI _missionName;
	[SerializeField] private TextMeshProUGUI _description;
	[SerializeField] private TextMeshProUGUI _progresLabel;
	[SerializeField] private Image _progressImage;
	[SerializeField] private TextMeshProUGUI _progressCompleted;
	[SerializeField] private TextMeshProUGUI _rewardQuantity;
	[SerializeField] private Image _rewardIcon;
	[SerializeField] private Image _overlay;
	[SerializeField] private GameObject _groupItem;
	
	[Inject] private LocalizationManager _localizationManager;
	[Inject] private GameItemDatabase _itemDatabase;
	[Inject] private RewardManager _rewardManager;
	[Inject] private PlayerStorage _playerStorage;
	[Inject] private AnalyticManager _analytic;
	[Inject] private GameData _gameData;
	
	
	/// <summary>
	/// These hold the target, current and old progress from Initialize. OnUpdateProgress makes _old
	/// equal to _current once the bar finishes, and IsNeedUpdateProgress compares the two.
	/// </summary>
	private float _target;
	private float _current;
	private float _old;

	private Color _defaultPanelColor;
	
	[Header("ReceiveGroup group")]
	public GameObject _flyingDiamond;
	private Vector3 _flyingDiamondStartPosition;

	private Action<MissionItem, MissionItemViewData> _callback;
	public MissionItemViewData viewData;
	
	private void Awake()
	{
		// The row's starting color is kept so Initialize can restore it after a completion set the
		// panel to transparent.
		_defaultPanelColor = GetComponent<Image>().color;
	}

	public void Initialize(MissionItemViewData data)
	{
		// A null data argument leaves the row as it is.
		if (data != null)
		{
			_current = data.MissionProgress;
			_target = data.MissionTarget;
			_old = data.MissionOldProgress;
			
			SetMissionName(data.MissionName);
			SetDescription(data.MissionDescription);
			// The bar starts at the old progress. UpdateProgress later animates it up to
			// MissionProgress.
			SetProgress(data.MissionOldProgress, data.MissionTarget, data.MissionOldProgress);
			SetReward(data.RewardBundleId, data.RewardQuantity);
			
			GetComponent<CanvasGroup>().alpha = 1f;
			GetComponent<Image>().color = _defaultPanelColor;
			_groupItem.SetActive(true);
		}
	}

	private void SetMissionName(string name)
	{
		if (_missionName != null)
		{
			_missionName.text = name;
		}
	}

	private void SetDescription(string description)
	{
		if (_description != null)
		{
			_description.text = description;
		}
	}

	/// <summary>
	/// This only redraws when current equals oldValue, so every caller passes the same value twice.
	/// Reaching the target exactly swaps the "n/m" label for the completed label. Otherwise the
	/// label shows both values truncated to int.
	/// </summary>
	private void SetProgress(float current, float target, float oldValue)
	{
		if (current == oldValue)
		{
			// Update progress label
			float fillAmount = current / target;
			_progressImage.fillAmount = fillAmount;

			if (current == target)
			{
				_progresLabel.gameObject.SetActive(false);
				_progressCompleted.gameObject.SetActive(true);
			}
			else
			{
				_progresLabel.gameObject.SetActive(true);
				_progressCompleted.gameObject.SetActive(false);
				_progresLabel.text = string.Format("{0}/{1}", (int)current, (int)target);
			}
		}
	}

	public void UpdateProgress()
	{
		StartCoroutine(OnUpdateProgress(_current, _target, _old));
	}

	/// <summary>
	/// UpdateProgressAnimation calls this right after UpdateProgress. The coroutine yields at least
	/// once before it sets _old, so at that point this still reports whether an animation was
	/// needed.
	/// </summary>
	public bool IsNeedUpdateProgress()
	{
		return !(_current == _old);
	}

	private IEnumerator OnUpdateProgress(float current, float target, float oldValue)
	{
		float range = current - oldValue;
		float updateDuration = 0.5f;
		// The bar steps by a fixed amount each frame, sized for about 0.5 s at 60 frames per
		// second. For example, old 2 and current 5 give a range of 3 and a step of 0.1, which
		// takes about 30 frames. The do-while runs at least one step even when the range is zero.
		float updatePerSec = range / updateDuration / 60f;
		
		do
		{
			oldValue += updatePerSec;
			SetProgress(oldValue, target, oldValue);
			yield return null;
		} while (oldValue < current);

		// The loop can overshoot, so the bar is snapped to the exact current value at the end.
		oldValue = current;
		SetProgress(current, target, current);

		_current = current;
		_old = current;
		_target = target;
	}

	private void SetReward(string rewardBundleId, float rewardQuantity)
	{
		RewardManagerExt.DisplayBundle rewardDisplay = _rewardManager.GetDisplayBundle(rewardBundleId);

		// The icon is hidden when the display bundle has no sprite. Chests always show "x1"
		// whatever their quantity.
		_rewardIcon.sprite = rewardDisplay.icon;
		_rewardIcon.gameObject.SetActive(rewardDisplay.icon != null);

		if(rewardDisplay.isChest)
		{
			_rewardQuantity.text = "x1";
		}
		else
		{
			_rewardQuantity.text = "x"  + rewardDisplay.quanity;
		}
	}

	public void Remove(Action<MissionItem, MissionItemViewData> callback, MissionItemViewData viewData)
	{
		// The callback runs only after the row has faded to transparent over 0.5 s.
		GetComponent<CanvasGroup>().DOFade(0f, 0.5f).OnComplete(
			() =>
			{
				if (callback != null)
				{
					callback(this, viewData);
				}
			}
		);
	}
	
	public void Complete(Action<MissionItem, MissionItemViewData> callback, MissionItemViewData viewData, int index)
	{
		// These are stored in fields because the overlay and gem animations call the callback
		// later from other methods.
		_callback = callback;
		this.viewData = viewData;
			
		RewardBundle bundle = _rewardManager.GetBundle(viewData.RewardBundleId);

		if (bundle != null)
		{
			// Chest bundles are not added to storage here. They only play the overlay fade and
			// then call the callback.
			if(bundle.IsChest)
			{
				_overlay.gameObject.SetActive(true);
				var seq = DOTween.Sequence();
				
				
				seq.Append(_overlay.DOFade(1f, 0.5f).OnComplete(() =>
					{
						_groupItem.SetActive(false);
						GetComponent<Image>().color = new Color(0f,0f,0f,0f);
					}
				));
				
				seq.Append(_overlay.DOFade(0f, 0.5f).OnComplete(() =>
					{
						if (_callback != null)
						{
							_callback(this, viewData);
						}
					}
				));
			}
			else
			{
				// Each gem among the granted items starts a flying-gem animation. If no gem is
				// granted, only the overlay animation runs.
				var items = _playerStorage.AddRewardBundle(bundle.BundleId, "side mission reward");

				foreach (var item in items)
				{
					if (item.RewardId == GEM_REWARD_ID)
					{
						UIBankRollUser ui = FindObjectOfType<UIBankRollUser>();
						// The bank-roll UI is paused and input is turned off only when both it and
						// the gem target exist. The gem's flight completion undoes both.
						if (ui != null && GameObject.Find("IconDiamond") != null)
						{
							ui.pauseRequest += 1;
							ModuleManager.eventSystem.enabled = false;
						}
							
						OnCollectAnimationMiddle();
					}
				}
				if (!items.Any(x => x.RewardId == GEM_REWARD_ID))
				{
					StartCoroutine(OnCollectAnimationMoney());
				}
				
				// An empty string is sent if the bundle gave no items.
				string rewardIds = string.Join(",", items.Select(x => x.RewardId).ToArray());
				var analyticData = _gameData.GetProfileData<AnalyticData>();
				SafeguardData safeguardData = _gameData.GetProfileData<SafeguardData>();
				// Matches played counts from the match number recorded when the mission started
				// (see SetMissionStart in the view controller) up to now. The reported index is
				// one-based.
				int matchPlayed = safeguardData.playedMatchNumber - analyticData.GetMissionMeta(viewData.MissionName).startAtMatch;
				_analytic.SendAnalyticsEvent(SIDE_MISSION_COMPLETE_KEY, viewData.MissionName, index + 1, rewardIds, matchPlayed);
			}
		}

		
	}

	public void OnCollectAnimationMiddle()
	{
		GameObject target = GameObject.Find("IconDiamond");
		if (target != null)
		{
			_flyingDiamond.SetActive(true);

			Vector3 targetPosition = target.transform.position;
			
			var animator = _flyingDiamond.GetComponent<Animator>();
			animator.SetTrigger("fly");
			
			// The gem is moved out from under this item before flying and starts at the reward
			// icon's world position.
			_flyingDiamond.transform.SetParent(transform.parent.parent);
			_flyingDiamond.transform.position = _rewardIcon.transform.position;
			
			_flyingDiamond.transform.DOMove(targetPosition, 1.5f).OnComplete(() =>
			{
				UIBankRollUser ui = FindObjectOfType<UIBankRollUser>();
				if (ui != null)
				{
					ui.pauseRequest -= 1;
					ModuleManager.eventSystem.enabled = true;
				}
				
				// The gem is hidden and returned to this item after its flight, so later
				// completions on this item can reuse it; an item already destroyed takes the gem
				// with it.
				_flyingDiamond.SetActive(false);
				if (this != null)
				{
					_flyingDiamond.transform.SetParent(transform);
				}
				else
				{
					Destroy(_flyingDiamond);
				}
			}).SetDelay(0.1f);
		}
		else
		{
			Debug.LogError("Null Icon Diamond");
		}
		
		// The overlay animation always follows, so the callback still fires when the gem target is
		// missing.
		StartCoroutine(OnCollectAnimationMoney());
	}
	/// <summary>
	/// After a 0.15 s delay, the overlay fades in (about 0.5 s), hides the row content and clears
	/// the panel color, then fades out and calls the stored callback.
	/// </summary>
	private IEnumerator OnCollectAnimationMoney()
	{
		yield return new WaitForSeconds(0.15f);
		_overlay.gameObject.SetActive(true);
		var seq = DOTween.Sequence();
				
				
		seq.Append(_overlay.DOFade(1f, 0.5f).OnComplete(() =>
			{
				_groupItem.SetActive(false);
				GetComponent<Image>().color = new Color(0f,0f,0f,0f);
			}
		));
				
		seq.Append(_overlay.DOFade(0f, 0.5f).OnComplete(() =>
			{
				if (_callback != null)
				{
					_callback(this, viewData);
				}
			}
		));
	}
}
