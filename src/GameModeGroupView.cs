/*
 * Runs a paged list of game modes. It reads the modes from the match manager, or uses two built-in
 * defaults, and builds one GameModeView per mode on first load. Paging wraps around, and each page
 * shown is saved as the stored game type so the next Load reopens it. A view's play button calls
 * OnPlay, which settles the cost first: a currency check with a not-enough dialog, or a rewarded
 * ad. PrefromPlay then sets the playing mode and either hands off to opponent selection or picks
 * three random opponents and fades into the match. Inventory updates to GameMode items
 * re-initialise every view, and a banner event can start a mode directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using TMPro;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.App.Core.ScreenManagement;
using HightlightUtility;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.BannerEvent;
using LanvaTia.GameKit.Collection;
using DG.Tweening;
using LanvaTia.App.Core.Event;
using Hearts.UI.GenericDialog;

public class GameModeGroupView : MonoBehaviour
{
    /// <summary>
    /// Placement id for the rewarded ad that WATCH_AD modes show before playing.
    /// </summary>
    public const string PLAY_GAME_AD = "play_game_ad";

    [Inject]
	private MatchManager _matchMgr;

    [Inject]
	private GameData _gameData;

    [Inject]
    GameEventManager _eventManager;

    public Image blackImage;
    public AnimationConfig animationConfig;

    [SerializeField]
    PlayMakerFSM _playMaker;
    [SerializeField]
    GameObject _buttonArrowLeft;
    [SerializeField]
    GameObject _buttonArrowRight;

    [Inject]
    DialogManager _dialog;

    [Inject]
    AdvertisementManager _advertisement;

    [Inject]
    PlayerStorage _playerStorage;

    [Inject]
    private GameItemDatabase _database;

    [Inject]
    private Parallaxing _parallaxing;
    [Inject]
    BannerEventManager _bannerEventManager;

    [Inject] CollectionRewardManager _collectionReward;

    [Inject]
    DiContainer _container;
    
    /// <summary>
    /// The ordered mode list, whose indices match items and _currentIndex.
    /// </summary>
    List<GameModeData> _gameModes = new List<GameModeData>();
    /// <summary>
    /// Makes Load run only once, so views are built and the saved mode is restored a single time.
    /// </summary>
    private bool _hasLoad = false;
    /// <summary>
    /// Fallback modes used when the match manager returns none. Their Costs are null, so OnPlay
    /// sends them straight to PrefromPlay.
    /// </summary>
    GameModeData _defaultGameMode = new GameModeData
    {
        ModeId = "game_mode_classic",
        Costs =null,
        RankRewardBundles = null,
        AdditionRewardBundles = null,
        Background = "PanelGameModeStyle1"
    };

    GameModeData _defaultGameMode_2 = new GameModeData
    {
        ModeId = "game_mode_omnibus",
        Costs = null,
        RankRewardBundles = null,
        AdditionRewardBundles = null,
        Background = "PanelGameModeStyle2"
    };


    /// <summary>
    /// One view per entry of _gameModes, in the same order, filled by the first LoadItem call.
    /// </summary>
    public List<GameModeView> items = new List<GameModeView>();

    IEnumerator Start()
    {
        blackImage.color = new Color(0, 0, 0, 0);
        blackImage.raycastTarget = false;
        // With a single mode the arrows below are hidden, since paging would wrap back to the same
        // page.
        _gameModes = _matchMgr.GetModes().ToList();

        if (_gameModes.Count == 0)
        {
            _gameModes = new List<GameModeData>() { _defaultGameMode , _defaultGameMode_2};
        }

        if (_gameModes.Count == 1)
        {
            _buttonArrowLeft.SetActive(false);
            _buttonArrowRight.SetActive(false);
        }
        else
        {
            _buttonArrowLeft.SetActive(true);
            _buttonArrowRight.SetActive(true);
        }

        // Both subscriptions made here are removed again in OnDestroy.
        _bannerEventManager.OnPlayGameBanner += PlayGame;

        _playerStorage.Inventory.OnItemUpdate += OnGameModeUpdate;

        // Load runs one frame after this setup rather than inside it.
        yield return null;
        Load();
    }

    private void OnDestroy()
    {
        _bannerEventManager.OnPlayGameBanner -= PlayGame;

        _playerStorage.Inventory.OnItemUpdate -= OnGameModeUpdate;
    }

    private void OnGameModeUpdate(InventoryItem item, float quantity)
    {
        // Only GameMode items change lock state, so other inventory updates are ignored.
        if (item.ItemType.TypeName == "GameMode")
        {
            RefreshItem();
        }
    }

    public void Load()
    {
        if (_hasLoad)
        {
            return;
        }
        _hasLoad = true;

        var gameSetting = _gameData.GetGlobalData<GameSettingData>();
        // Finds the gameType saved by LoadItem among the mode ids. An unknown or empty saved id
        // gives -1, which falls back to the first mode.
        _currentIndex = _gameModes.Select(x => x.ModeId).ToList().IndexOf(gameSetting.gameType);
        if(_currentIndex == -1)
        {
            _currentIndex = 0;
        }
        // With items still empty this is the first load, so the -1 last index is never used for a
        // hide animation.
        LoadItem(_currentIndex, -1);
    }

    public void SetButtonArrowActive(bool isActive)
    {
        _buttonArrowLeft.SetActive(isActive);
        _buttonArrowRight.SetActive(isActive);
    }

    public void OnPageInit(int index, GameObject go)
    {
        // Indices past the mode list are ignored. The view is always initialised as locked here,
        // whatever the inventory holds.
        if (index >= _gameModes.Count)
        {
            return;
        }
        GameModeData data = _gameModes[index];

        go.GetComponent<GameModeView>().Initialize(data, true, OnPlay);
    }

    void OnPlay(GameModeData data)
    {
        // When the balance is below the price, the not-enough dialog opens with the price and
        // currency id, and OnHideNEC retries once it closes. The currency itself is taken later,
        // in PrefromPlay.
        if(data.Costs != null && data.Costs.Type == GameModeCostType.CURRENCY)
        {
            float quantity = _playerStorage.GetQuantityForItem(data.Costs.CurrencyId);
            if (quantity < data.Costs.Value)
            {
                _dialog.Show(Dialogs.NEC, (int)data.Costs.Value, data.Costs.CurrencyId).OnHide<NECDialog.HideArg>(
                    (NECDialog.HideArg arg)=>
                    {
                        OnHideNEC(data);
                    });
                return;
            }
		}
        else if(data.Costs != null && data.Costs.Type == GameModeCostType.WATCH_AD)
        {
            // Players who own feature_opponent_select skip the ad entirely.
            if (_playerStorage.CheckPurchaseItem("feature_opponent_select"))
            {
                PrefromPlay(data);
                return;
            }

            // The match starts only from the ad's callback.
            _advertisement.ShowRewardAd(PLAY_GAME_AD, () => PrefromPlay(data), null);
            return;
		}

        PrefromPlay(data);
    }

    void OnHideNEC(GameModeData data)
    {
        // Checks the balance again after the dialog closes. With a price of 100, a balance raised
        // from 60 to 150 starts play, while a balance still at 60 does nothing.
        float quantity = _playerStorage.GetQuantityForItem(data.Costs.CurrencyId);
        if(quantity >= data.Costs.Value)
        {
            PrefromPlay(data);
        }
    }

    void PrefromPlay(GameModeData data)
    {
        // The mode is set before both branches, so opponent selection and the random match both
        // use it.
        _matchMgr.SetPlayingMode(data.ModeId);

        // Owners of feature_opponent_select go to opponent selection through the FSM event and
        // return before any currency is deducted here.
        if (_playerStorage.CheckPurchaseItem("feature_opponent_select"))
        {
            _parallaxing.MoveCharacterScene(true);

            _playMaker.SendEvent("BUTTON_PLAY");

            _eventManager.Track(1391458656);

            return;
        }

        PlayWithRandomOpponents();

        // A currency cost is taken after the random opponents are set up, as a negative AddItem of
        // the price.
        if (data.Costs != null && data.Costs.Type == GameModeCostType.CURRENCY)
        {
            _playerStorage.AddItem(data.Costs.CurrencyId, -data.Costs.Value,"play match");
        }
    }

    /// <summary>
    /// Time of the last accepted page change, in unscaled real time.
    /// </summary>
    protected float lastChangePage = 0;
    public const float CHANGE_PAGE_DELAY = 0.35f;
    public int _currentIndex = 0;
    public void PreviousPage()
    {
        // Throttles paging. A press at 10.0 s is accepted, and a second press at 10.2 s is dropped
        // because it is under 0.35 s later.
        if (Time.realtimeSinceStartup - lastChangePage < CHANGE_PAGE_DELAY)
        {
            return;
        }
        lastChangePage = Time.realtimeSinceStartup;

        var lastIndex = _currentIndex;
        // Both page moves wrap around. With 3 modes, going down from 0 gives 2.
        _currentIndex--;
        if (_currentIndex < 0)
        {
            _currentIndex = _gameModes.Count -1;
        }
        LoadItem(_currentIndex, lastIndex);
        _eventManager.Track(-1903614144);
    }

    public void NextPage()
    {
        if (Time.realtimeSinceStartup - lastChangePage < CHANGE_PAGE_DELAY)
        {
            return;
        }
        lastChangePage = Time.realtimeSinceStartup;

        var lastIndex = _currentIndex;
        // Wraps from the last mode back to the first; with 3 modes, going up from 2 gives 0.
        _currentIndex++;
        if (_currentIndex >= _gameModes.Count)
        {
            _currentIndex = 0;
           
        }
        LoadItem(_currentIndex, lastIndex);
        _eventManager.Track(-1903614144);
    }

    private void RefreshItem()
    {
        // Relies on items having been built by LoadItem, one per mode. A mode counts as unlocked
        // when the player owns an item with the mode's id.
        var length = _gameModes.Count;

        for (var i = 0; i < length; i++)
        {
            var mode = _gameModes[i];
            var item = items[i];

            var isLocked = _playerStorage.GetItemWithId(mode.ModeId) == null;

            item.Initialize(mode, isLocked, OnPlay);
        }
    }

    public GameObject prefabItem;
    public Transform content;
    private void LoadItem(int index, int lastIndex)
    {
        // Shows the view at index and hides the one at lastIndex. On the first call it also builds
        // every view.
        var disIndex = lastIndex;
        var newIndex = index;
        var firstLoad = false;
        bool isLocked = true;
        // Each instance is injected before its GameModeView is initialised. It is then parented
        // under content, reset to zero position and unit scale, and left inactive.
        if (items.Count == 0)
        {
            firstLoad = true;
            for (var i = 0; i < _gameModes.Count; i++)
            {
                GameModeData data = _gameModes[i];
                GameObject item = Instantiate(prefabItem);
                _container.InjectGameObject(item);
                item.transform.SetParent(content);
                item.transform.localPosition = Vector3.zero;
                item.transform.localScale = Vector3.one;

                var itemView = item.GetComponent<GameModeView>();

                isLocked = _playerStorage.GetItemWithId(data.ModeId) == null;

                itemView.Initialize(data, isLocked, OnPlay);
                items.Add(itemView);

                item.SetActive(false);
            }
        }

        if (items.Count == 0)
        {
            Debug.LogError("No game mode found");
            return;
        }

        if (!firstLoad)
        {
            //last item animation;
            var lashIndexForView = Mathf.Abs(disIndex) % items.Count;
            var lastView = items[lashIndexForView];

            var lastAnim = lastView.GetComponent<Animator>();
            lastAnim.SetTrigger("hide");
        }

        //new item animation
        var newIndexForView = Mathf.Abs(newIndex) % items.Count;
        var nextView = items[newIndexForView];
        // The new view is activated, and then the current mode is shared with the dialog manager.
        nextView.gameObject.SetActive(true);

        Debug.Log(nextView.mode.ModeId);
        _dialog.GameModeDataCurrent = nextView.mode;

        var gameSetting = _gameData.GetGlobalData<GameSettingData>();
        // Saves the shown mode id so a later Load restores this page.
        gameSetting.gameType = nextView.mode.ModeId;
        _gameData.SaveGlobalData();
    }

    private void PlayGame(object typeGame)
    {
        // typeGame must be a string mode id for this cast.
        _matchMgr.SetPlayingMode((string)typeGame);

        PlayWithRandomOpponents();
    }

    void PlayWithRandomOpponents()
    {
        _matchMgr.ClearChoosenOpponents();

        var characterSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
        var characterList = _playerStorage.GetItemWithType("Opponent");
        // Ordering by a random key shuffles the owned opponents. The player needs at least three
        // Opponent items, because the first three are taken.
        var randomCharacters = characterList.OrderBy(o => Random.Range(0f, 10f)).ToList();

        for (var i = 0; i < 3; i++)
        {
            var character = randomCharacters[i];
            var opponentCharacter = characterSet.Find(character.ItemId);

            var reward = string.Empty;
            // The collection reward id for this opponent, or an empty string when there is none,
            // goes along with the opponent.
            var collectionReward = _collectionReward.GetCollectionRewardForOpponent(opponentCharacter.id, false);
            if(collectionReward!=null)
            {
                reward = collectionReward.id;
            }

            _matchMgr.AddChoosenOpponent(character.ItemId, reward);
        }

        var opponentSelectData = _gameData.GetProfileData<OpponentSelectData>();
        // Clears the saved opponent selection before the match starts.
        opponentSelectData.Clear();
        _gameData.SaveProfileData();

        // Fades the black overlay in over 0.5 s and makes it catch raycasts, which blocks further
        // input before the FSM play event.
        animationConfig.fadeOutValue = 0.999f;
        blackImage.DOFade(1, 0.5f);

        blackImage.raycastTarget = true;

        _playMaker.SendEvent("BUTTON_PLAY_MAIN_GAME");

        _eventManager.Track(1391458656);
    }
}
