/*
 * Ends a round by showing the scoreboard, titled round or match complete from the end-of-game
 * check, and on close decides whether to offer a redo or a revive before finishing. A redo,
 * offered only after round one, clears round data and scores and forces the round start state. A
 * revive, offered only when the match is ending, charges currency and also forces the round start
 * state. Every path through CheckContinue ends in one FinishState call.
 */
using System;
using Zenject;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using LanvaTia.CardEngine;

using Hearts;
using Hearts.UI;
using Hearts.UI.GenericDialog;

using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.GameKit.InventoryManagement;

using LanvaTia.GameKit.Match;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using LanvaTia.TrickBasedCardGame.Operations;
using LanvaTia.App.Core.Data;
using LanvaTia.App.AssetManagement;

public class RoundCompleteAction : BaseGameAction
{
    public PlayerView playerView;
    public PassCardAnim passCardAnim;
    public FanView fanView;
    public ScoreboardLayer scoreBoard;
    
    [Inject]
    DialogManager _dialog;

    [Inject]
    GameData _gameData;

    [Inject]
    PlayerStorage _playerStorage;

    [Inject]
    GameEventManager _gameEvent;

    [Inject]
    AdvertisementManager _ads;


    /// <summary>
    /// Counts kept on this action instance and compared with the configured limits; a negative
    /// limit means unlimited.
    /// </summary>
    private int _numRevive = 0;
    private int _numRedo = 0;

    public override void OnSetup()
    {
       
    }

    public override void OnStateEnter()
    {
        playerView.ResetPassCard();

        fanView.PrepareAnimSuffle();
        // Drops the fan 3 units at once; ResumeAction moves it back to 0.
        fanView.transform.DOLocalMoveY(-3, 0);

        // The cast throws unless the next state after round completion is a CheckForEndOfGame.
        CheckForEndOfGame endOfGameCheck = (CheckForEndOfGame)Game.RoundCompleteState.NextState;

        if (endOfGameCheck.IsEnding(Game) == false)
        {
            _gameEvent.Track(1389912352, null);
            _dialog.Show(Dialogs.Scoreboard, ScoreboardLayer.TypeTitle.RoundComplete).OnHide(CheckContinue);
        }
        else
        {
            _gameEvent.Track(1807366999, null);
            _dialog.Show(Dialogs.Scoreboard, ScoreboardLayer.TypeTitle.MatchComplete).OnHide(CheckContinue);
        }
    }

    public void CheckContinue()
    {
        CheckForEndOfGame endOfGameCheck = (CheckForEndOfGame)Game.RoundCompleteState.NextState;
        bool isEndOfGame = endOfGameCheck.IsEnding(Game);

        // In round one a redo is offered first; a revive is tried only if the redo is declined or
        // unavailable and the match is ending.
        if (Game.RoundNumber == 1)
        {
            Redo((isRedo) =>
            {
                if (isRedo == true)
                {
                    FinishState();
                }
                else
                {
                    if (isEndOfGame == true)
                    {
                        Revive();
                    }
                    else
                    {
                        FinishState();
                    }
                }
            });
        }
        else if (isEndOfGame == true)
        {
            Revive();
        }
        else
        {
            FinishState();
        }
    }

    public void Redo(Action<bool> callback)
    {
        RedoConfig redo = _gameData.GetGlobalData<GamePlayConfig>().redoConfig;
        var isAvailable = _playerStorage.CheckPurchaseItem("feature_redo");
        // When the feature is disabled in config or not owned by the player, the callback gets
        // false and no dialog is shown.
        if (!redo.enable || !isAvailable)
        {
            callback?.Invoke(false);
            return;
        }
        // For ad-paid redos, the redo is skipped when no rewarded ad is ready.
        if (redo.cost.Type == LanvaTia.GameKit.Match.GameMode.GameModeCostType.WATCH_AD &&
            !_ads.IsRewardedAdsReady("play_game_ad"))
        {
            callback?.Invoke(false);
            Debug.LogError("Redo Dialog: Not show, because of No Ads Ready");
            return;
        }
       
        int playerScore = CardGameManagerExt.PlayerScore(Game, Game.Players[0]);

        // Offered only when the local score is strictly above the threshold. Example: with a
        // threshold of 20, a score of 21 qualifies and 20 does not.
        if (playerScore > redo.threshold)
        {
            if (redo.number < 0 || redo.number > _numRedo)
            {
                _dialog.Show(Dialogs.Redo).OnHide<bool>((isRedo) =>
                {
                    if (isRedo == true)
                    {
                        if (redo.cost.Type == LanvaTia.GameKit.Match.GameMode.GameModeCostType.CURRENCY)
                        {
                            // A negative amount deducts the currency cost from storage.
                            _playerStorage.AddItem(redo.cost.CurrencyId, -redo.cost.Value, "redo");
                        }

                        _numRedo++;

                        // Clears round data, scores and history so the forced round start state
                        // begins the match afresh.
                        Game.RoundData = null;
                        Game.RoundScore = new RoundScore();
                        Game.PreviousRounds.Clear();

                        Game.ForceNextState(Game.RoundStartState);
                    }

                    callback?.Invoke(isRedo);
                });
                return;
            }
        }
        callback?.Invoke(false);
    }

    public void Revive()
    {
        // One-based rank, matched against the configured ranks; the tracked event subtracts 1
        // again.
        int playerRank = CardGameManagerExt.PlayerRank(Game, Game.Players[0]) + 1;

        ReviveConfig revive = _gameData.GetGlobalData<ReviveConfig>();

        bool isAvailabe = _playerStorage.CheckPurchaseItem("feature_round_extension");

        var featureConfig = _gameData.GetGlobalData<ReviveConfig>();

        // A config flag can switch the feature off even when it is owned.
        if(isAvailabe && featureConfig != null)
        {
            isAvailabe = !featureConfig.isDisable;
        }

        if (isAvailabe && revive.ranks.Contains(playerRank))
        {
            if (revive.number < 0 || revive.number > _numRevive)
            {
                int playerScore = CardGameManagerExt.PlayerScore(Game, Game.Players[0]);
                int minScore = CardGameManagerExt.PlayerScore(Game, Game.Players[0]);

                // Starts at index 1 because minScore is seeded from player 0.
                for (int idx = 1; idx < Game.Players.Count; idx++)
                {
                    int score = CardGameManagerExt.PlayerScore(Game, Game.Players[idx]);
                    if (score < minScore)
                        minScore = score;
                }
                // Gap between the local score and the lowest score. Example: local 40 and others
                // 25, 31, 50 give 15, and the dialog shows only if 15 lies within the inclusive
                // min and max thresholds.
                int score2 = playerScore - minScore;
                if(score2 >= featureConfig.minScoreThreshold && score2 <= featureConfig.maxScoreThreshold)
                {
                    _dialog.Show(Dialogs.Revive, score2).OnHide<ReviveDialog.Respone>((respone) =>
                    {
                        _gameEvent.Track(662161392, new Dictionary<string, object>
                        {
                            { "score_to_win", score2 },
                            { "player_rank", playerRank - 1 },
                            { "round_number", Game.RoundNumber },
                        });
                        if (respone == ReviveDialog.Respone.Accepted)
                        {
                            // A negative amount deducts the revive cost in the configured
                            // currency.
                            _playerStorage.AddItem(revive.currency, -revive.cost, "round extendsion");

                            _numRevive++;

                            Game.ForceNextState(Game.RoundStartState);
                        }

                        FinishState();
                    });
                }
                else
                {
                    FinishState();
                }
                return;
            }
        }

        FinishState();
    }
}
