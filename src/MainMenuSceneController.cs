/*
 * Runs the main menu screen. Start hides the static background, registers for game events and sets
 * up the view. It then waits one frame before processing the purchase queue and, if a cutscene is
 * cached, showing its dialog. The star map, side mission and collection groups follow ownership of
 * matching inventory items, both at start and through inventory events. Button actions share a
 * blockFrame debounce. Each accepted action sets it to 5, and LateUpdate counts it down, so
 * further taps within five frames are ignored.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.InAppPurchaser.Interface;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.Contexts.MainMenuScene;
using LanvaTia.Contexts;
using Zenject;
using Hearts.UI.GenericDialog;
using LanvaTia.App.Localization;
using LanvaTia.App.InAppPurchaser.Data;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.GameKit.Collection;
using LanvaTia.GameKit.Collection.Model;
using Adventures.Cutscene;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Lod;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.VirtualGoods;
using DG.Tweening;

public class MainMenuSceneController: MonoBehaviour, IGameEventHandler
{
	private const string FSM_EVENT_BUTTON_STAR_MAP = "BUTTON_STAR_MAP";

    [Inject] private ModuleManager _modules;

	public GameObject ModeObject;
	public GameObject StarMapGroup;
	public GameObject SideMissionGroup;
	public GameObject CollectionsGroup;
	[SerializeField]
	private List<GameObject> FirstTimeDisableGroup= new List<GameObject>();

	public CanvasGroup panelMiddle;
	public CanvasGroup bannerNotificationGroup;
	public UIBankRollUser bankRoll;

	public CanvasGroup firstTimeGameModeGroup;

	public CanvasGroup viewCanvas;

	[Inject] private Hearts.UI.GenericDialog.DialogManager _dialogMgr;
	[Inject] private LocalizationManager _localization;
	[Inject] private PurchaseManager _purchaser;
	[Inject] private AdvertisementManager _adManager;
	[Inject] private GameData _gameData;
	[Inject] private GameEventManager _eventManager;
	[Inject] private LodManager _lodManager;
	[Inject] private Parallaxing _parallaxing;
	[Inject] private MatchManager _matchMgr;
	[Inject] private PlayerStorage _storage;
	[Inject] private RewardManager _rewardManager;
	[Inject] private CollectionManager _collectionManager;

	[Inject] private CutsceneManager _cutSceneMgr;

	public PlayMakerFSM _playMakerFSM;

	protected int blockFrame = 0;
    protected const int maxBlockFrame = 5;

    IEnumerator Start()
    {
        _modules.HideStaticBackground();

	    _eventManager.AddListener(this);

	    InitUI();

	    // The playing flag is set before the one-frame wait, and the cutscene dialog is only shown
	    // after it.
	    if (_cutSceneMgr.HasCachedCutScene)
	    {
		    _cutSceneMgr.IsPlaying = true;
		}

		yield return null;

	    _purchaser.ProcessProductQueue();

	    if (_cutSceneMgr.HasCachedCutScene)
	    {
		    _modules.Show(Dialogs.CutSceneDialog);
		}
    }

    private void LateUpdate()
    {
        if (blockFrame > 0)
            blockFrame--;
    }

	/// <summary>
	/// Each feature group is visible only when the player owns the item with the matching id.
	/// </summary>
	void InitUI()
	{
		//purchase main view
		var player = _storage;
		if (player.CheckPurchaseItem("feature_star_map"))
		{
			StarMapGroup.SetActive (true);
		}
		else
		{
			StarMapGroup.SetActive (false);
		}
		if (player.CheckPurchaseItem("feature_side_missions"))
		{
			SideMissionGroup.SetActive (true);
		}
		else
		{
			SideMissionGroup.SetActive (false);
		}
		if (player.CheckPurchaseItem("feature_collections"))
		{
			CollectionsGroup.SetActive (true);
		}
		else
		{
			CollectionsGroup.SetActive (false);
		}
		// These handlers must be removed with the same references in OnDestroy.
		player.Inventory.OnItemUpdate += OnItemUpdate;
		player.Inventory.OnItemRemoved += OnItemRemoved;

		// The coroutine starts before the tutorial check below. Its one-frame wait lets it see
		// whether that check left the first-time group active.
		if (player.CheckPurchaseItem("feature_first_time_enter_menu")) {
			foreach (var itemViewEnableAtStart in FirstTimeDisableGroup) {
				itemViewEnableAtStart.SetActive (false);
			}

			StartCoroutine(WaitForShowGameMode());
		}

		if (player.CheckPurchaseItem("feature_first_time_menu_tutorial")) {
			firstTimeGameModeGroup.gameObject.SetActive (false);
		} else {
			firstTimeGameModeGroup.gameObject.SetActive (true);
		}
    }

	void OnDestroy()
	{
		_eventManager.RemoveListener(this);
		var player = _storage;
		player.Inventory.OnItemUpdate -= OnItemUpdate;
		player.Inventory.OnItemRemoved -= OnItemRemoved;
	}

	private void OnItemRemoved(InventoryItem item)
	{
		if (item.ItemId == "feature_star_map")
		{
			StarMapGroup.SetActive (false);
		}
		if (item.ItemId == "feature_side_missions")
		{
			SideMissionGroup.SetActive (false);
		}
		if (item.ItemId == "feature_collections")
		{
			CollectionsGroup.SetActive (false);
		}

	}

	/// <summary>
	/// Any update to one of the three feature ids shows its group, whatever addedQuantity is. Other
	/// ids are ignored.
	/// </summary>
	private void OnItemUpdate(InventoryItem item, float addedQuantity)
	{
		if (item.ItemId == "feature_star_map")
		{
			StarMapGroup.SetActive (true);
		}
		if (item.ItemId == "feature_side_missions")
		{
			SideMissionGroup.SetActive (true);
		}
		if (item.ItemId == "feature_collections")
		{
			CollectionsGroup.SetActive (true);
		}
	}

	public bool CheckPlaySession(){
		return _adManager.CheckAvailablePlaySession();
	}

	public bool CheckPurchaseRemoveAd()
	{
		// This reads the inventory from the GameData profile, not from the injected player
		// storage.
		var inven = _gameData.GetProfileData<PlayerInventory>();
		return inven.CheckPurchaseItem(InventoryDefineKey.KEY_REMOVE_ADS);
	}
	public void RemoveAds(string productKey)
	{
		var product = _purchaser.GetProductWithId(productKey);
		if (product != null) {
			_purchaser.PurchaseProduct (product);
		} else {
			// When no product has that id, a message dialog names the key.
			_dialogMgr.ShowMessageDialog("Unable to purchase product : " + productKey, null, _localization.GetString(-1310018874));
		}
	}
	public void ShowConfirmExitDialog(){
        if (blockFrame > 0)
            return;

        blockFrame = maxBlockFrame;

        // The first callback does nothing. The second, passed after the two button labels, kills
        // the current process.
        _dialogMgr.ShowConfirmDialog (_localization.GetString (1273020630), 
			() => { }, 
			_localization.GetString(-1955869891),
			_localization.GetString(-1310018901), 
			() => {
				Process.GetCurrentProcess().Kill();
			});
	}

	public void OpenTrophyCollections()
	{
		if (blockFrame > 0) {
			return;
		}
		blockFrame = maxBlockFrame;

		_dialogMgr.Show(Dialogs.TrophyCollections);
	}

	/// <summary>
	/// blockFrame is set before the check, so even the "No collection available!" path blocks other
	/// taps for five frames.
	/// </summary>
	public void OpenCollections(bool animated = true){
        if (blockFrame > 0)
            return;

        blockFrame = maxBlockFrame;

        // Only collections of type Active count.
        var cAct = _collectionManager.GetActiveCollection().Where(x=>x.Type == CollectionType.Active).ToList();

        if (cAct.Count > 0)
        {
            _dialogMgr.Show(Dialogs.Collections);
        }
        else
        {
			_dialogMgr.ShowMessageDialog ("No collection available!", null);
        }
	}

	public void OpenStore()
	{
        if (blockFrame > 0)
            return;

        blockFrame = maxBlockFrame;

        _dialogMgr.Show(Dialogs.Store);
	}

	public void OpenSetting()
	{
        if (blockFrame > 0)
            return;

        blockFrame = maxBlockFrame;

		_dialogMgr.Show(Dialogs.Setting);
	}

	public void ShowBackground()
	{
		// Either way the background ends up on the MainMenu parallax. If it is already shown, the
		// existing module gets OnShow instead of being shown again.
		if (!_modules.IsPresenting(Scenes.BackGround))
		{
			_modules.Show(Scenes.BackGround, Parallaxing.TypeSceneParalax.MainMenu);
		}
		else
		{
			_modules.Module<Parallaxing>(Scenes.BackGround).OnShow(Parallaxing.TypeSceneParalax.MainMenu);
		}
	}

	public void HideBackground()
	{
		if (_modules.IsPresenting(Scenes.BackGround))
		{
			_modules.Hide(Scenes.BackGround);
		}
	}

	#region IGameEventHandler implementation
	public void HandleEvent (int eventId, object data)
	{
		if (eventId == -1721791781) {
			
		}
		else if (eventId == 1785190918) {
			// Appending string.Empty turns the data into a string, and null becomes "", so a
			// missing name counts as a non-narrative dialog.
			var dialogName = data + string.Empty;
			if(!dialogName.Equals("NarrativeDialog"))
			{
                _modules.ShowStaticBackground();
			}
		}
		else if(eventId == -80951248)
		{
			var dialogName = data + string.Empty;
			if(!dialogName.Equals("NarrativeDialog"))
			{
				_modules.HideStaticBackground( false);
			}
		}
        else if(eventId == -510495321)
        {
			// The first-time group fades from 0 to 1 alpha over 0.6 seconds, and its mode group
			// loads on the next frame.
			if (firstTimeGameModeGroup != null) {
				firstTimeGameModeGroup.gameObject.SetActive (true);
				firstTimeGameModeGroup.alpha = 0f;
				firstTimeGameModeGroup.DOFade (1f, 0.6f);

                StartCoroutine(WaitForShowGameMode());
            }
        }
	}


	/// <summary>
	/// Waits one frame and stops if the first-time group is inactive in the hierarchy. Otherwise it
	/// loads the child GameModeGroupView and hides its arrow button.
	/// </summary>
	IEnumerator WaitForShowGameMode()
	{
		yield return null;

        if (!firstTimeGameModeGroup.gameObject.activeInHierarchy)
        {
            yield break;
		}


		GameModeGroupView modeGroup = firstTimeGameModeGroup.GetComponentInChildren<GameModeGroupView> ();
		if (modeGroup != null) {
			modeGroup.Load ();
			modeGroup.SetButtonArrowActive (false);
		}
	}

	public void CheckShowRateMe()
	{
		if (_gameData.IsShowRateMe ()) {
			_dialogMgr.Show (Dialogs.RateMeLayer);
		}
	}

	#endregion

	public void OpenStarMap()
	{
        if (blockFrame > 0)
            return;

        blockFrame = maxBlockFrame;

        // The star map moves before the FSM event is sent.
        _parallaxing.MoveStarMap(true);
        _playMakerFSM.SendEvent(FSM_EVENT_BUTTON_STAR_MAP);
    }
    
    /// <summary>
    /// Fading to above 0.1 activates the panel first, and fading to below 0.1 deactivates it when
    /// the tween completes. For example, (1, 0, 0.5) fades out over half a second and then hides
    /// the panel. An end of exactly 0.1 changes neither.
    /// </summary>
    public void FadeGameModes(float start, float end, float time)
    {
        if(end > 0.1f)
            panelMiddle.gameObject.SetActive(true);

        panelMiddle.alpha = start;

		panelMiddle.DOFade (end, time).OnComplete(() =>  {
			if(end < 0.1f)
				panelMiddle.gameObject.SetActive (false);
		});
    }

	/// <summary>
	/// Uses the same thresholds as FadeGameModes, applied to the notification banner.
	/// </summary>
	public void FadeNotificationGroup(float start, float end, float time)
	{
		if(end > 0.1f)
			bannerNotificationGroup.gameObject.SetActive(true);

		bannerNotificationGroup.alpha = start;

		bannerNotificationGroup.DOFade (end, time).OnComplete(() =>  {
			if(end < 0.1f)
				bannerNotificationGroup.gameObject.SetActive (false);
		});
	}
}
