/*
 * Runs the end-of-match screen. On start it registers for game events, shows the background, loads
 * a paged scroll view with one player-result page plus one page per reward bundle, and slides the
 * reward panel in. When the slide finishes, a coroutine plays each page's animation in turn, runs
 * the safeguard check, then reveals the navigation buttons. EndAnimationImmediately cuts this
 * short: it jumps to the last page and plays the queued end-game reward animations instead. Both
 * paths share _isAnimating and the touch blocker and end in EndAnimationEvent. OnDismiss
 * unregisters the listener before handing control to the PlayMaker state machine.
 */
using UnityEngine;
using System.Collections;
using LanvaTia.GameKit.Match;
using GameMode = LanvaTia.GameKit.Match.GameMode;
using System.Collections.Generic;
using LanvaTia.GameKit.RewardSystem;
using DG.Tweening;
using Hearts.UI.ScrollableView;
using Zenject;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using Hearts.Config;
using Hearts.UI.GenericDialog;
using LanvaTia.GameKit.VirtualGoods;
using UnityEngine.UI;

/// <summary>
/// Implements IGameEventHandler so HandleEvent can make the buttons in _disableButton interactive
/// again when EVENT_COLLECT_ITEM_TOP_MESSAGE_COMPLETE arrives.
/// </summary>
public class EndOfmatchSceneController : MonoBehaviour, IGameEventHandler
{
    /// <summary>
    /// Event name that OnDismiss sends to _playMakerFSM.
    /// </summary>
    private const string FSM_EVENT_BUTTON_NEXT = "BUTTON_NEXT";

    /// <summary>
    /// Integer event ids: the first two are only passed to Track, and the third is only compared in
    /// HandleEvent.
    /// </summary>
    private const int EVENT_SCOREBOARD_COMPLETED = 1312509868;
    private const int EVENT_PAGE_CHANGED = -1404667914;
    private const int EVENT_COLLECT_ITEM_TOP_MESSAGE_COMPLETE = -563960733;

    [Header("Player Results")]
    [SerializeField]
    private Transform _playerRankPlaceHolder;
    [SerializeField]
    private List<GameObject> _rankPlaceHolders;

    [Header("Reward Panel")]
    [SerializeField]
    private Transform _rewardPanel;
    [SerializeField]
    private Vector3 _rewardPanel_StartPosition;
    [SerializeField]
    private Vector3 _rewardPanel_EndPosition;
    [SerializeField]
    private float _rewardPanel_MoveDuration;
    [SerializeField]
    private float _rewarPanel_WaitForShowDuration;

    [Header("Reward Detail View")]
    [SerializeField]
    private SnapScrollView _rewardDetailScrollView;
    [SerializeField]
    private GameObject _scrollViewTouchBlocker;

    [Header("Button")]
    [SerializeField]
    private GameObject _buttonNext;
    [SerializeField]
    private GameObject _buttonScoreBoard;
    [SerializeField]
    private GameObject _buttonArrowLeft;
    [SerializeField]
    private GameObject _buttonArrowRight;
    [SerializeField]
    private GameObject _buttonEndAnimation;

    [Header("Button Next")]
    [SerializeField]
    private Vector3 _buttonNextStartPosition;
    [SerializeField]
    private Vector3 _buttonNextFinalPosition;
    [SerializeField]
    private Vector3 _buttonScoreStartPosition;
    [SerializeField]
    private Vector3 _buttonScoreFinalPosition;
    [SerializeField]
    private float _buttonShowDuration;

    [Header("Bank roll")]
    [SerializeField]
    private EndOfMatchBankRollController _bankRoll;

    /// <summary>
    /// True from Show until the chain finishes or EndAnimationImmediately runs; when false,
    /// EndAnimationImmediately returns at once.
    /// </summary>
    private bool _isAnimating;

    [Inject]
    private MatchManager _match;
    [Inject]
    private LocalizationManager _localizationManager;
    [Inject]
    private GameData _gameData;
    [Inject]
    private GameEventManager _eventManager;
    [Inject]
    private DiContainer _container;
    [Inject]
    private PlayerStorage _playerInventory;
    [Inject]
    private DialogManager _dialogmanager;
    [Inject]
    private RewardManager _rewardManager;
    /// <summary>
    /// Not injected: Start sets it from the match manager and leaves it null when there is no
    /// current mode or no result, in which case Initialize and Show never run.
    /// </summary>
    private MatchResultData _matchResults;
    [Inject]
    private ModuleManager _modules;
    [Inject]
    private Parallaxing _parallaxing;

    [SerializeField]
    private PlayMakerFSM _playMakerFSM;

    /// <summary>
    /// EndAnimationEvent makes these non-interactable when the player owns the
    /// feature_first_time_end_match item, and HandleEvent re-enables them.
    /// </summary>
    [SerializeField]
    private List<Button> _disableButton = new List<Button>();
    /// <summary>
    /// Filled in page-creation order by OnInitRewardDetailPages; RewardAnimationChain plays the
    /// views in that order.
    /// </summary>
    private List<MatchResultView> _activeResultView = new List<MatchResultView>();

    /// <summary>
    /// Runs as a coroutine only so it can yield break when there is no result data; otherwise it
    /// finishes within the same frame.
    /// </summary>
    IEnumerator Start()
    {
        _eventManager.AddListener(this);
        ShowBackground();

        // Factory function to create page when needed
        _rewardDetailScrollView.OnCreatePage += (GameObject prefab) =>
        {
            // InjectGameObject runs Zenject injection on the new page and its children before the
            // scroll view uses it.
            var page = Instantiate(prefab) as GameObject;
            _container.InjectGameObject(page);
            return page;
        };

        GameMode.GameModeData gameMode = _match.GetCurrentPlayingMode;
        MatchResultData matchResultData = null;
        if (gameMode != null)
        {
            matchResultData = _match.GetMatchResult(gameMode.ModeId);
        }
        if (matchResultData == null)
        {
            yield break;
        }
        _matchResults = matchResultData;
        Initialize();
        Show();
    }

    public void Initialize()
    {
        // The page count is the bundle count plus one. Page 0 shows the player result, and page i
        // shows RewardBundles[i-1]. For example, two bundles give three pages.
        _rewardDetailScrollView.Load(0, _matchResults.RewardBundles.Count+1);
        // The panel starts at its off-screen start position, and Show tweens it to the end
        // position.
        _rewardPanel.localPosition = _rewardPanel_StartPosition;
    }

    /// <summary>
    /// Called with each page and its index. Pages without a MatchResultView are not set up and are
    /// not added to _activeResultView.
    /// </summary>
    public void OnInitRewardDetailPages(int index, GameObject page)
    {
        var elment = page.GetComponent<MatchResultView>();
        if (elment != null)
        {
            if (index == 0)
            {
                //Player view
                elment.SetActiveOpponentView();
                elment.OpponentView.Init(_matchResults.PlayerResult);
            }
            else
            {
                MatchRewardData matchResult = _matchResults.RewardBundles[index - 1];
                elment.SetActiveRewardView();
                elment.RewardView.Init(matchResult, index - 1);
            }
            _activeResultView.Add(elment);
        }
    }

    /// <summary>
    /// Puts a page's view in its end state by skipping its animation. It uses the opponent view for
    /// page 0 and the reward view for every other page.
    /// </summary>
    public void OnRefreshRewardDetailPages(int index, GameObject page)
    {
        var elment = page.GetComponent<MatchResultView>();
        if (index == 0)
        {
            //Player view
            elment.SetActiveOpponentView();
            elment.OpponentView.SkipAnimation();
        }
        else
        {
            elment.SetActiveRewardView();
            elment.RewardView.SkipAnimation();
        }
    }

    public void Show()
    {
        // Keeps the navigation buttons hidden until the chain or the skip path shows them.
        ShowButton(false);

        //show player result
        if (_matchResults.PlayerResult.Count > 0)
        {
            MatchPlayerResult userData = _matchResults.PlayerResult[0];
            GameObject rankMedal = Instantiate(_rankPlaceHolders[(int)userData.Rank]) as GameObject;
            rankMedal.transform.SetParent(_playerRankPlaceHolder);
            rankMedal.transform.localPosition = Vector3.zero;
            rankMedal.transform.localScale = Vector3.one;
        }
        // OnComplete starts the reward chain. For example, a 0.5 s delay and a 1 s move start the
        // chain 1.5 s after Show.
        _rewardPanel.DOLocalMove(_rewardPanel_EndPosition, _rewardPanel_MoveDuration, false).SetDelay(_rewarPanel_WaitForShowDuration).OnComplete(OnMoveRewardPanelComplete);
        _scrollViewTouchBlocker.SetActive(true);
        _isAnimating = true;
    }

    private void OnMoveRewardPanelComplete()
    {
        StartCoroutine(RewardAnimationChain());
    }

    private IEnumerator RewardAnimationChain()
    {
        EndOfMatchAnimConfig eomConfig = _gameData.GetGlobalData<VisualConfig>().endOfMatch;

        int index = 0;
        foreach(var item in _activeResultView)
        {
            // Pages after the first are scrolled into view before they animate. Each animation is
            // awaited, so the pages play one after another.
            if(index > 0)
            {
                _rewardDetailScrollView.LerpToPage(index);
                item.StartAnimate();
                yield return StartCoroutine(item.OnAnimate());
            }
            else
            {
                item.StartAnimate();
                yield return StartCoroutine(item.OnAnimate());
            }
            index++;
        }

        _isAnimating = false;
        _buttonEndAnimation.SetActive(false);

        // Queues toast-type reward animations with no callback; the chain moves on without waiting
        // for them.
        _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.TOAST_SEQUENCE, null);
        // Any safeguard dialog must close before the buttons appear.
        yield return StartCoroutine(CheckSafeGuard());
        ShowButtonWithAnimation();
        _scrollViewTouchBlocker.SetActive(false);
        EndAnimationEvent();
    }

    /// <summary>
    /// Grants the safeguard reward once the run of consecutive losses reaches the configured limit,
    /// then waits until its dialog hides and the toast shows. When the feature is disabled it
    /// returns at once; onCompleted is invoked through Do in both cases.
    /// </summary>
    private IEnumerator CheckSafeGuard(System.Action onCompleted = null)
    {
        SafeguardConfig config = _gameData.GetGlobalData<SafeguardConfig>();
        if (!config.enable)
        {
            onCompleted.Do();
            yield break;
        }

        SafeguardData data = _gameData.GetProfileData<SafeguardData>();
        VirtualGoodsConfig vConfig = _gameData.GetGlobalData<VirtualGoodsConfig>();
        bool waiting = false;
        // For example, with limitLostTimes 3, a count of 3 or more triggers the reward and resets
        // the count to 0.
        if (data.consecutiveLostTimes >= config.limitLostTimes)
        {
            waiting = true;
            // The item is granted and the profile saved before the dialog opens, so the grant does
            // not depend on the dialog closing.
            _playerInventory.AddItem(config.reward.rewardId, config.reward.quantity, "safeguard");
            data.consecutiveLostTimes = 0;
            _gameData.SaveProfileData();
            _modules.Show(Dialogs.NarrativeDialog, _localizationManager.GetString(config.localizeGroup, config.localizeKey), false, config.character, "left", "Talking")
                         .OnHide(() =>
                         {
                             // Finds the reward's display name in the virtual-goods list by item
                             // id.
                             GameItem gameItem = vConfig.virtualGoods.Find(x => x.itemId == config.reward.rewardId);
                             _modules.Show(Notifications.ToastNotification, config.reward.quantity, gameItem.Meta.name, config.reward.rewardId);
                             waiting = false;
                         });
        }

        // Checks once per frame until the OnHide callback clears the flag.
        while (waiting)
        {
            yield return null;
        }
        onCompleted.Do();
    }

    /// <summary>
    /// Final step of both paths. It tracks completion, locks _disableButton for owners of the
    /// first-time item, and clears the cached end-game rewards.
    /// </summary>
    private void EndAnimationEvent()
    {
        _eventManager.Track(EVENT_SCOREBOARD_COMPLETED, null);

        if (_playerInventory.CheckPurchaseItem("feature_first_time_end_match"))
        {
            foreach (Button item in _disableButton)
            {
                item.interactable = false;
            }
        }

        _rewardManager.ClearCacheReward(BundleRewardGiveType.END_GAME_SEQUENCE);
    }

    private void ShowButton(bool isShow = true)
    {
        _buttonNext.SetActive(isShow);
        _buttonScoreBoard.SetActive(isShow);
        _buttonArrowLeft.SetActive(isShow);
        _buttonArrowRight.SetActive(isShow);
    }

    /// <summary>
    /// Each button is reset to its start anchor and then tweened, so every call replays the slide.
    /// </summary>
    private void ShowButtonWithAnimation()
    {
        ShowButton(true);

        RectTransform nextButtonTransform = _buttonNext.GetComponent<RectTransform>();
        nextButtonTransform.anchoredPosition = _buttonNextStartPosition;
        nextButtonTransform.DOAnchorPos(_buttonNextFinalPosition, _buttonShowDuration);

        RectTransform scoreButtonTransform = _buttonScoreBoard.GetComponent<RectTransform>();
        scoreButtonTransform.anchoredPosition = _buttonScoreStartPosition;
        scoreButtonTransform.DOAnchorPos(_buttonScoreFinalPosition, _buttonShowDuration);
    }

    /// <summary>
    /// Skip path. It stops the chain and any safeguard wait, snaps the panel and scroll view to
    /// their final state, and then runs the remaining reward steps itself.
    /// </summary>
    public void EndAnimationImmediately()
    {
        if (!_isAnimating)
            return;

        _isAnimating = false;
        // Also stops the page OnAnimate coroutines, because RewardAnimationChain started them on
        // this component.
        StopAllCoroutines();
        // Killing the tween without completing it keeps OnComplete from starting the chain again;
        // the final position is set directly below.
        _rewardPanel.DOKill(false);
        _rewardPanel.localPosition = _rewardPanel_EndPosition;
        _scrollViewTouchBlocker.SetActive(false);
        // Jumps to the last page, for example page 2 when there are three pages.
        _rewardDetailScrollView.SetPage(_rewardDetailScrollView.PageCount - 1);
        _buttonEndAnimation.SetActive(false);
        _rewardDetailScrollView.Refresh();

        // Sets the bank display straight to the current Gem quantity, passing 0 as the second
        // argument.
        _bankRoll.SetBankValue(_playerInventory.GetQuantityForItem("Gem"), 0);
        _bankRoll.MoveDown();
        _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.TOAST_SEQUENCE, null);

        StartCoroutine(ShowRewardAnimation());
    }

    private IEnumerator ShowRewardAnimation()
    {
        bool isOpenChest = false;
        // Each true return starts one end-game reward animation. The inner loop waits until that
        // animation's callback clears isOpenChest before it queries again.
        while (_rewardManager.QueryForRewardAnimation(BundleRewardGiveType.END_GAME_SEQUENCE, () => { isOpenChest = false; }))
        {
            isOpenChest = true;
            while (isOpenChest)
            {
                yield return null;
            }
        }

        yield return StartCoroutine(CheckSafeGuard());
        ShowButton(true);
        EndAnimationEvent();
    }

    public void OnShowMatchResults()
    {
        _dialogmanager.Show(Dialogs.ScoreboardResultLayer);
    }

    public void NextPage()
    {
        _eventManager.Track(EVENT_PAGE_CHANGED, null);
        _rewardDetailScrollView.NextPage();
    }

    public void PreviousPage()
    {
        _eventManager.Track(EVENT_PAGE_CHANGED, null);
        _rewardDetailScrollView.PreviousPage();
    }

    public void ShowBackground()
    {
        if (!_modules.IsPresenting(Scenes.BackGround))
            _modules.Show(Scenes.BackGround, Parallaxing.TypeSceneParalax.EndOfMatch);
    }

    public void HideBackground()
    {
        if (_modules.IsPresenting(Scenes.BackGround))
            _modules.Hide(Scenes.BackGround);
    }

    /// <summary>
    /// Unregisters before sending the state-machine event, so HandleEvent gets no more events after
    /// dismissal.
    /// </summary>
    public void OnDismiss()
    {
        _eventManager.RemoveListener(this);
        _playMakerFSM.SendEvent(FSM_EVENT_BUTTON_NEXT);
    }

    public void HandleEvent(int eventId, object data)
    {
        // Hides the end-animation button and makes _disableButton interactive again, undoing the
        // lock set in EndAnimationEvent.
        if (eventId == EVENT_COLLECT_ITEM_TOP_MESSAGE_COMPLETE)
        {
            _buttonEndAnimation.SetActive(false);

            foreach (Button item in _disableButton)
            {
                item.interactable = true;
            }
        }
    }
}
