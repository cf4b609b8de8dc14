/*
 * Runs the slide-in mission panel. OnShow builds view data, pairing each completed mission with
 * the active mission in the same slot, creates one MissionItem per entry and slides the panel in.
 * After that, it animates progress, then completes or removes rows, which refill with their next
 * mission, and plays any queued chest reward animations. While _waitForCompleteAnimation is set,
 * OnHide does nothing. OnHide slides the panel out, destroys the rows and tells MissionManager to
 * drop completed missions and save the profile. Start opens the panel on its own when completed
 * missions are waiting.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Achievement.Mission;
using LanvaTia.GameKit.Achievement.UnlockSystem;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;

public class MissionViewController : MonoBehaviour
{
	private const int MISSION_PANEL_EVENT = -1405344697;
	private const int MISSION_OPEN_COMPLETE_EVENT = 1766792565;
	private const int MISSION_UPDATE_PROGRESS_EVENT = 295341471;
	private const int MISSION_COMPLETE_ITEM_EVENT = 696974507;
	private const int MISSION_CLOSE_COMPLETE_EVENT = 1452449475;
	private const string START_SIDE_MISSION_KEY = "sms";

	[SerializeField] private GameObject _touchBlocker;
	[SerializeField] private RectTransform _missionPanel;
	[SerializeField] private TextMeshProUGUI _title;
	
	[Header("Animation")]
	[SerializeField] private Vector3 _hidePosition;
	[SerializeField] private Vector3 _showPosition;
	[SerializeField] private float _animationDuration;

	[Header("Mission View")]
	[SerializeField] private RectTransform _missionItemView;
	[SerializeField] private GameObject _prefabMissionItem;
	
	[Header("Size")]
	[SerializeField] private Vector2 _minimumSize;
	[SerializeField] private Vector2 _cellSize;

	/// <summary>
	/// _currentAnimMissionPanel counts the rows finished since the last OnShow. AfterCompleteItem
	/// uses it to place refilled rows below the existing ones.
	/// </summary>
	private bool _isShow = false;
	private int _currentAnimMissionPanel;

	[Inject] private DiContainer _container;
	[Inject] private MissionManager _missionManager;
	[Inject] private AnalyticManager _analytic;
	[Inject] private LocalizationManager _localizationManager;
	[Inject] private GameItemDatabase _itemDatabase;
	[Inject] private RewardManager _rewardManager;
	[Inject] private GameData _gameData;
	[Inject] protected GameEventManager _gameEvent;
	[Inject] private ModuleManager _moduleManager;
	[Inject] protected AchievementManager _achievementManager;
	[Inject] private Adventures.Cutscene.CutsceneManager _cutsceneMgr;

	/// <summary>
	/// The view list is built in the same order as the data list. UpdateCompleteLevel relies on
	/// this, because it indexes both lists with the same i.
	/// </summary>
	private List<MissionItemViewData> _activeMissionViewData = new List<MissionItemViewData>();
	private List<MissionItem> _activeMissionView = new List<MissionItem>();

	private void OnEnable()
	{
		// Register listener for achievement changing
		_achievementManager.OnAchievementSaved -= OnAchievementUpdate;
		// The handler is removed before it is added, so enabling the object repeatedly registers
		// it only once.
		_achievementManager.OnAchievementSaved += OnAchievementUpdate;
	}

	private void OnDisable()
	{
		// Remove listener for achievement changing
		_achievementManager.OnAchievementSaved -= OnAchievementUpdate;
	}

	private void OnAchievementUpdate(string achievementName, string propertyName)
	{
		
	}

	void Start()
	{
		_touchBlocker.SetActive(false);

		bool isExitsCompleted = false;

		_missionManager.RefreshDataForDisplay();
		var activeData = _missionManager.RewardManager.ActiveMission;
		var completedData = _missionManager.RewardManager.CompletedMission;
		
		// The panel opens on its own only if some active slot key also has a non-null completed
		// mission.
		foreach (var item in activeData)
		{
			if (completedData.ContainsKey(item.Key) && completedData[item.Key] != null)
			{
				isExitsCompleted = true;
				break;
			}
		}

		if (isExitsCompleted)
		{
			StartCoroutine(WaitForEndCutscene());
		}
	}

	private bool _waitForCompleteAnimation = false;

	private IEnumerator WaitForEndCutscene()
	{
		// Waiting one frame first lets a cutscene that starts on the same frame report IsPlaying.
		yield return null;
		while (_cutsceneMgr.IsPlaying == true)
		{
			yield return null;
		}

		// The flag is set before the delayed OnShow, so OnHide cannot run during the 0.5 s gap.
		_waitForCompleteAnimation = true;
		Invoke("OnShow", 0.5f);
	}

	protected MissionItemViewData CreateViewData(BaseAchievement data)
	{
		MissionItemViewData viewData = new MissionItemViewData();
		viewData.MissionName = data.Name;
		viewData.MissionDescription = _missionManager.GetLocalizeDescriptionForMission(data);
		viewData.Completed = data.Completed;
		viewData.Cancelled = data.Cancelled;

		if (data.Properties.Count > 0)
		{
			// Only the first property in Values enumeration order supplies progress. A mission
			// with no properties keeps zero progress and target.
			var enumerator = data.Properties.Values.GetEnumerator();
			if (enumerator.MoveNext())
			{
				var firstProperty = enumerator.Current;
				viewData.MissionProgress = firstProperty.CurrentValue;
				viewData.MissionTarget = firstProperty.TargetValue;
				viewData.MissionOldProgress = firstProperty.OldValue;
			}
		}

		viewData.RewardBundleId = data.Metadata.RewardId;
		RewardBundle bundle = _rewardManager.GetBundle(data.Metadata.RewardId);
		// A missing bundle is only logged. RewardBundleId is still set, and RewardType stays null.
		if (bundle != null)
		{
			viewData.RewardType = bundle.BundleId;
		}
		else
		{
			Debug.LogError("Mission with bundle reward " + data.Metadata.RewardId + " is not available");
		}

		return viewData;
	}

	protected void Initialize()
	{
		// Update size of inventory item
		VerticalLayoutGroup verticalLayout = _missionItemView.GetComponent<VerticalLayoutGroup>();
		// The height fits every row but never drops below the minimum. For example, a cell height
		// of 100, spacing of 10 and 3 rows give 330. With a minimum of 400, the height becomes
		// 400.
		Vector2 size = new Vector2(
			Mathf.Max(_cellSize.x, _minimumSize.x),
			Mathf.Max((_cellSize.y + verticalLayout.spacing) * _activeMissionViewData.Count, _minimumSize.y)
		);
		_missionItemView.sizeDelta = size;

		// Create mission view base on viewdata
		foreach (MissionItemViewData viewData in _activeMissionViewData)
		{
			MissionItem item = CreateViewWithData(viewData);
			item.transform.localPosition = GetPositionItemAtIndex(_activeMissionView.Count);
			_activeMissionView.Add(item);
		}
	}



    #region Animation
    public void OnShow()
    {
	    // Calling this while the panel is shown acts as a toggle. The wait flag is cleared first,
	    // so the hide cannot be blocked.
	    if (_isShow)
	    {
		    _waitForCompleteAnimation = false;
		    OnHide();
		    return;
	    }

	    _gameEvent.Track(MISSION_PANEL_EVENT, null);
	    _waitForCompleteAnimation = true;
	    
	    var activeRewardMission = _missionManager.RewardManager.ActiveMission;
	    // A copy of CompletedMission is used so that removing matched entries leaves the manager's
	    // dictionary unchanged.
	    var completedRewardMission = new Dictionary<int,BaseAchievement>(_missionManager.RewardManager.CompletedMission);

	    foreach(var item in activeRewardMission)
	    {
		    if (item.Value != null)
		    {
			    // A completed mission in the same slot takes the row, and the active mission
			    // becomes its NextMission. The matched entry is then removed so it isn't added
			    // again below.
			    if (completedRewardMission.ContainsKey(item.Key) && completedRewardMission[item.Key] != null)
			    {
				    var viewDataComplete = CreateViewData(completedRewardMission[item.Key] as BaseAchievement);
				    viewDataComplete.NextMission = CreateViewData(item.Value);
				    _activeMissionViewData.Add(viewDataComplete);
				    
				    completedRewardMission.Remove(item.Key);
			    }
			    else
			    {
				    _activeMissionViewData.Add(CreateViewData(item.Value));
			    }
		    }
	    }

	    // Completed missions with no active mission in their slot still get a row. That row is
	    // removed after it completes.
	    if(completedRewardMission.Count > 0)
	    {
		    foreach (var item in completedRewardMission)
		    {
			    if (item.Value != null)
			    {
				    var nextItemViewData = CreateViewData(item.Value);
				    nextItemViewData.NextMission = null;
				    _activeMissionViewData.Add(nextItemViewData);
			    }
		    }
	    }

	    // Completing any pending hide tween runs its callback now, so the old rows are destroyed
	    // before Initialize creates new ones.
	    _missionPanel.DOKill(true);
	    Initialize();

	    _touchBlocker.SetActive(true);
	    _isShow = true;
	    _currentAnimMissionPanel = 0;

	    _missionPanel.DOKill();
	    _missionPanel.DOAnchorPos(_showPosition, _animationDuration).OnComplete(
		    () => 
		    {
			    UpdateProgressAnimation();
			    _gameEvent.Track(MISSION_OPEN_COMPLETE_EVENT, null);
		    }
	    );
    }

	private Vector3 GetPositionItemAtIndex(int index)
	{
		VerticalLayoutGroup verticalLayout = _missionItemView.GetComponent<VerticalLayoutGroup>();
		// y is measured from the container's pivot. With a height of 400, a cell of 100 and
		// spacing of 10, index 0 sits at 150 and index 1 at 40.
		return new Vector3(
			0f,
			_missionItemView.sizeDelta.y / 2 - _cellSize.y / 2 - (_cellSize.y + verticalLayout.spacing) * index,
			0f
		);
	}

	private void UpdateProgressAnimation()
	{
		bool completedAnim = false;
		foreach (var missionItem in _activeMissionView)
		{
			missionItem.UpdateProgress();
			// The |= keeps the result true once any row needed an animation. When nothing changed,
			// the wait flag is cleared right away and the panel can be hidden.
			completedAnim |= missionItem.IsNeedUpdateProgress();
		}

		if (completedAnim)
		{
			_gameEvent.Track(MISSION_UPDATE_PROGRESS_EVENT, null);
			StartCoroutine(UpdateCompleteLevel(1.5f));
		}
		else
		{
			_waitForCompleteAnimation = false;
		}
	}

	private IEnumerator UpdateCompleteLevel(float waitDuration)
	{
		yield return new WaitForSeconds(waitDuration);

		int countActiveMission = _activeMissionViewData.Count;
		// Completing or removing a row only starts a fade. The callbacks that change
		// _activeMissionView run later, so both lists still line up during this loop.
		for (int i = 0; i < countActiveMission; i++)
		{
			MissionItemViewData viewData = _activeMissionViewData[i];
			if (viewData.Completed)
			{
				CompleteItemAtIndex(i, viewData);
			}
			else if(viewData.Cancelled)
			{
				RemoveItemAtInex(i, viewData);
			}
		}

		// This delay lets the fades finish before the remaining rows slide to their new slots.
		yield return new WaitForSeconds(1.4f);
		UpdatePositionAllItem();

		yield return new WaitForSeconds(0.25f);
		bool isOpenChest = false;
		// Whenever the query returns true, the coroutine waits frame by frame until the passed
		// callback clears isOpenChest, then asks again. It stops at the first false, and only then
		// allows the panel to hide.
		while(_rewardManager.QueryForRewardAnimation(BundleRewardGiveType.SIDE_MISSION_SEQUENCE, 
			()=>  
			{ 
				isOpenChest = false; 
			}))
		{
			isOpenChest = true;
			while (isOpenChest)
			{
				yield return null;
			}
		}
		
		_waitForCompleteAnimation = false;
	}

	private MissionItem CreateViewWithData(MissionItemViewData data)
	{
		GameObject go = GameObject.Instantiate(_prefabMissionItem);
		// The clone gets the container's injections before Initialize uses its injected managers.
		_container.InjectGameObject(go);
		go.transform.SetParent(_missionItemView);
		go.transform.localScale = Vector3.one;

		MissionItem item = go.GetComponent<MissionItem>();
		item.Initialize(data);

		return item;
	}

	public void OnHide()
	{
		// Hiding is ignored while progress or completion animations are still running.
		if (_waitForCompleteAnimation)
			return;

		if (!_isShow)
		{
			return;
		}

		_gameEvent.Track(MISSION_PANEL_EVENT, null);
		_isShow = false;
		_touchBlocker.SetActive(false);
		_missionPanel.DOKill();
		_missionPanel.DOAnchorPos(_hidePosition, _animationDuration).OnComplete(
			() => 
			{
				for (int i = _missionItemView.childCount - 1; i >= 0; i--)
				{
					GameObject.Destroy(_missionItemView.GetChild(i).gameObject);
				}

				// Destroy takes effect only at the end of the frame, so detaching removes the old
				// rows from the container at once.
				_missionItemView.DetachChildren();
			}
		);

		// The lists are cleared right away, before the slide-out finishes, so the next OnShow
		// starts from empty data.
		_activeMissionView.Clear();
		_activeMissionViewData.Clear();

		_missionManager.ActiveMissions.CleanupCompletedMission();
		_missionManager.RewardManager.ClearCompleteMission();
		_gameData.SaveProfileData();
		_gameEvent.Track(MISSION_CLOSE_COMPLETE_EVENT, null);
	}

	public void RemoveItemAtInex(int index, MissionItemViewData viewData)
	{
		_activeMissionView[index].Remove(AfterCompleteItem, viewData);
	}

	private void UpdatePositionAllItem(float delay = 0f)
	{
		int missionCount = _activeMissionView.Count;
		for (int i = 0; i < missionCount; i++)
		{
			_activeMissionView[i].transform.DOLocalMove(GetPositionItemAtIndex(i) , 0.5f).SetDelay(delay);
		}
	}

	public void CompleteItemAtIndex(int index, MissionItemViewData viewData)
	{
		_gameEvent.Track(MISSION_COMPLETE_ITEM_EVENT, null);
		_activeMissionView[index].Complete(AfterCompleteItem, viewData, index);
	}

	private void AfterCompleteItem(MissionItem item, MissionItemViewData viewData)
	{
		// This index is computed before the removal. With 3 rows, the first completion gives slot
		// 3 and the next gives 4, so refilled rows go below the others until UpdatePositionAllItem
		// slides them up.
		int index = _activeMissionView.Count + _currentAnimMissionPanel;
		_activeMissionView.Remove(item);

		if (viewData.NextMission != null)
		{
			// The same GameObject is reused for the next mission. Initialize resets its alpha,
			// color and content group.
			item.Initialize(viewData.NextMission);
			item.transform.localPosition = GetPositionItemAtIndex(index);
			_activeMissionView.Add(item);

			_analytic.SendAnalyticsEvent(START_SIDE_MISSION_KEY, viewData.NextMission.MissionName, index + string.Empty, string.Empty, string.Empty);
			var analyticData = _gameData.GetProfileData<AnalyticData>();
			SafeguardData safeguardData = _gameData.GetProfileData<SafeguardData>();
			// The recorded match number is what MissionItem.Complete subtracts later to count the
			// matches played on this mission.
			analyticData.SetMissionStart(viewData.NextMission.MissionName, safeguardData.playedMatchNumber);
		}
		else
		{
			_activeMissionView.Remove(item);
			GameObject.Destroy(item.gameObject);
		}

		// The counter goes up for every finished row, whether or not that row is refilled.
		_currentAnimMissionPanel++;
	}
	#endregion
}
