/*
 * Game-state action that runs the deal at round start: shuffle animation, fan reveal, an optional
 * how-to-play prompt, an optional paid reshuffle offer, then the round-start animation. The steps
 * are chained through animation callbacks and DOTween delays. ShowCardFnish and the delayed offer
 * both finish the state at once when the shuffle animation is no longer active. An accepted
 * reshuffle rebuilds the hands and restarts the shuffle animation, so control loops back through
 * the same path. _timesShuffle limits offers per state entry, and _isReshuffle keeps the
 * how-to-play prompt from reappearing.
 */
using System.Collections.Generic;
using DG.Tweening;
using Hearts.UI.GenericDialog;
using UnityEngine;
using LanvaTia.App;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.CardEngine;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.App.Localization;
using Zenject;


public class RoundStartAction : BaseGameAction
{
    [Inject]
    private GameData _gameData;

    [Inject]
    private GameEventManager _gameEvent;

    [Inject]
    private DialogManager _dialogMgr;
    //Animation shuffle cards
    public FanView fanView;
    public PlayerView playerView;
    public ShuffleCardAnimation shuffleCardAnim;
    public RoundStartAnim roundStart;

    [Inject]
    private LocalizationManager _localization;
    [Inject]
    private ModuleManager _modules;
    [Inject]
    private PlayerStorage _playerStorage;
    [Inject]
    private MatchManager _match;


    private ReshuffleData _reshuffleData;
    private int _timesShuffle;
    private bool _isReshuffle;
    [Inject]
    private PlayerStorage _storage;

    public override void OnSetup()
    {
        _isReshuffle = false;
        _reshuffleData = _gameData.GetGlobalData<ReshuffleData>();
    }

    public override void OnStateEnter()
    {
        // Reloaded on every entry, while _reshuffleData itself is read once in OnSetup.
        _timesShuffle = _reshuffleData.TimesShuffle;
        //start shuffle
        fanView.PrepareAnimSuffle();
        shuffleCardAnim.StartAnim();
        // The callback is attached after StartAnim, so the animation must not finish within that
        // call.
        shuffleCardAnim.OnShuffleCardFinish = OnShuffleFinish;
    }


    private void OnShuffleFinish()
    {
        shuffleCardAnim.OnShuffleCardFinish = null;
        playerView.OnHandContentsChanged();

        fanView.StartAnimSuffle();
        // A zero-duration DOMoveY snaps the fan to y 0, undoing the local y -3 set before a
        // reshuffle.
        fanView.gameObject.transform.DOMoveY(0, 0);

        DOTween.Sequence().AppendInterval(1)
                .OnComplete(ShowCardFnish);
    }

    //Check first load
    public void ShowCardFnish()
    {
       
        if (!shuffleCardAnim.gameObject.activeInHierarchy)
        {
            FinishState();
            return;
        }

        // Shown only on round one, when the first-time item is present and the prompt has not yet
        // appeared. Both answers continue to CheckShuffleCards, the yes answer only after the
        // tutorial dialog hides.
        if (Game.RoundNumber == 1 && CheckFirstTimePlayGame() && !_isReshuffle)
        {
            _dialogMgr.ShowConfirmDialog(
                            _localization.GetString("76dcfba36643bb6850120b1a6c0a6616"),
                        () =>
                        {
                            _gameEvent.Track(what: EventNames.DEALT_DIALOG_HOW_TO_PLAY_YES, data: null);
                            _dialogMgr.Show(Dialogs.Tutorial).OnHide(CheckShuffleCards);
                        },
                            _localization.GetString("-1743c12b8762150ea5d4d317569847ae"),
                            _localization.GetString("0bc18be30a19e07c8bd198faae5c22bb"),
                        () =>
                        {
                            _gameEvent.Track(what: EventNames.DEALT_DIALOG_HOW_TO_PLAY_NO, data: null);
                            CheckShuffleCards();
                        },
                            true);

            _isReshuffle = true;
        }
        else
        {
            CheckShuffleCards();
        }

    }

    public void CheckShuffleCards()
    {
        bool available = _playerStorage.CheckPurchaseItem("feature_reshuffle");
        if (available)
        {
            var data = _gameData.GetGlobalData<ReshuffleData>();
            if (data != null)
                available = !data.IsDisable;
        }
        long gemQuantity = (long)_storage.GetQuantityForItem("Gem");
        // An offer needs the purchased feature, data not disabled, offers left, and enough gems.
        // With a cost of 10 and 9 gems, there is no offer and the round starts after 1s.
        if (available && _timesShuffle > 0 && gemQuantity >= _reshuffleData.Cost)
        {
            DOTween.Sequence().AppendInterval(0.5f).AppendCallback(() =>
            {
                if (!shuffleCardAnim.gameObject.activeInHierarchy)
                {
                    FinishState();
                    return;
                }
                ShowHighLightCard(true);
                _dialogMgr.Show(Dialogs.ReshuffleCards).OnHide<ReshuffleCards.Type>(OnCallBackShuffle);
            });
            // Counted when the offer is scheduled, so a declined offer still uses one.
            _timesShuffle--;
        }
        else
        {
            DOTween.Sequence().AppendInterval(1).OnComplete(AnimRoundStart);
        }
    }

    public override void OnStateFinish()
    {
        _gameEvent.Track(what: EventNames.DEALT_AUTO_PLAY, data: null);
    }

    public bool CheckFirstTimePlayGame()
    {
        return _playerStorage.CheckPurchaseItem("feature_first_time_play_game");
    }

    private float GetEverageRank()
    {
        List<Card> cards = Game.Players[0].GetHand().GetCards();
        float total = 0;
        foreach (Card card in cards)
        {
            total += card.Rank;
        }
        // An empty hand gives 0/0, which is NaN for a float.
        return total / cards.Count;
    }
    private void OnCallBackShuffle(ReshuffleCards.Type type)
    {
        ShowHighLightCard(false);
        if (type == ReshuffleCards.Type.OnReshuffle)
        {
            _gameEvent.Track(what: EventNames.GAME_RESHUFFLED, data: new Dictionary<string, object>(){
                { "average_rank",  GetEverageRank()},
                    { "reshuffled", true },
                });

            _playerStorage.AddItem(
                _reshuffleData.RewardType,
                -_reshuffleData.Cost,
                "reshuffle");


            // The order matters: cards return to the deck before the shuffle, and hands are
            // refilled from the shuffled deck.
            Game.Dealer.ReturnAllCardsToDeck(Game);
            Game.Table.Deck.Shuffle();
            Game.Dealer.FillPlayersHands(Game);

            // The fan is dropped out of view here and snapped back to y 0 by OnShuffleFinish.
            fanView.gameObject.transform.localPosition = new Vector3(0, -3, 0);
            shuffleCardAnim.StartAnim();
            shuffleCardAnim.OnShuffleCardFinish = OnShuffleFinish;

        }
        else
        {
            _gameEvent.Track(what: EventNames.GAME_RESHUFFLED, data: new Dictionary<string, object>(){
                { "average_rank",  GetEverageRank()},
                    { "reshuffled", false },
                });
            if (type == ReshuffleCards.Type.OnComplete)
                AnimRoundStart();
            else
                AnimRoundStart();
        }

    }
    public void AnimRoundStart()
    {
        roundStart.StartRound(Game);
        // The 4s wait covers the round-start animation before the state finishes.
        DOTween.Sequence().AppendInterval(4).OnComplete(() =>
        {
            FinishState();
        });
    }

    void ShowHighLightCard(bool isShow)
    {
        // Shows the dark overlay and lifts every fan card to order 100 above it; hiding resets
        // them to 0.
        fanView.ImageBlackHighLight.SetActive(isShow);
        foreach (FanView.FanCell cell in fanView.cells)
        {
            if (isShow)
            {
                cell.View.SetOrder(100);
            }
            else
            {
                cell.View.SetOrder(0);
            }
        }
    }
}
