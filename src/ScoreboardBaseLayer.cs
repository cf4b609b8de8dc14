/*
 * Base dialog for the scoreboard. On show it reads the game manager from a global PlayMaker
 * variable and builds one entry per player with a name, round scores, a total and a rank, along
 * with a rules text, then passes them to InitLayer. InitLayer keeps its own list of the entries
 * and draws the headers and the score rows. UpdateData later edits one score in that list and
 * redraws both. Subclasses override SetPlayerHeaders and SetGameRule to change the layout and the
 * title. Dismiss leads to OnHide, which fires onDismiss and tells the FSM the layer is gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hearts;
using Hearts.UI.GenericDialog;
using HutongGames.PlayMaker;
using TMPro;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.App.Core.ScreenManagement;
using LanvaTia.App.Localization;
using LanvaTia.TrickBasedCardGame;
using Zenject;

public class ScoreboardBaseLayer : BaseDialog
{
    [SerializeField] protected TextMeshProUGUI _lbTitle;
    [SerializeField] protected List<ScoreboardColumnItem> _listLabelPlayerName;
    [SerializeField] protected ScoreboardScrollView _scoreScrollView;
    [SerializeField] protected PlayMakerFSM fsm;

    [SerializeField] private LanvaTia.Widget.UIWindow _window;
    [Inject] private UIScreenManager m_UIScreenManager;
    [Inject] protected LocalizationManager _localization;
    [Inject] private DialogManager _dialogManager;
    [Inject] private GameData _gameData;

    /// <summary>
    /// Set by Dismiss and cleared by Show, so a second Dismiss before the next show does nothing.
    /// </summary>
    protected bool _isDismiss = false;
    protected List<ScoreboardViewPlayerData> _listPlayerViewData;
    public Action onDismiss;

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);
        // With no game manager in the global variable, the layer uses InitDefaultData, which needs
        // no running game.
        var gameMgr = FsmVariables.GlobalVariables.GetFsmObject("GameMgr").Value as CardGameManager;
        if (!ReferenceEquals(gameMgr, null))
            InitData(gameMgr, args);
        else
            InitDefaultData(args);
        // Data is filled before the FSM event and Show, so the layer is already populated when it
        // appears.
        fsm.SendEvent("SCOREBOARD_SHOW");
        Show();
    }

    public override void OnHide(params object[] args)
    {
        if (onDismiss != null)
            onDismiss();
        fsm.SendEvent("DISMISS_LAYER");
        base.OnHide(args);
    }

    public virtual void Show()
    {
        _isDismiss = false;
    }

    public virtual void InitLayer(List<ScoreboardViewPlayerData> listPlayerViewData, string gameRule = "", params object[] args)
    {
        // A null or empty list leaves the layer as it was, including any list stored earlier.
        if (listPlayerViewData == null)
            return;
        if (listPlayerViewData.Count == 0)
            return;
        // New list, same entries: ScoreboardViewPlayerData is a reference type, so UpdateData
        // edits the very objects the caller passed in.
        _listPlayerViewData = new List<ScoreboardViewPlayerData>(listPlayerViewData);
        // Headers are drawn before the rows because subclass overrides size the animation's
        // ObjectLastRound array here, and the scroll view then fills that array.
        SetPlayerHeaders(listPlayerViewData);
        SetScoreboardScrollView(listPlayerViewData);
        SetGameRule(gameRule, args);
    }

    public virtual void UpdateData(int round, int playerIndex, int score)
    {
        // playerIndex indexes the stored list. Players past its end are ignored.
        if (playerIndex >= _listPlayerViewData.Count)
            return;

        var p = _listPlayerViewData[playerIndex];
        // A round at or past the end appends instead of writing at that index. With one score
        // stored, round 1 and round 5 both become index 1.
        if (round >= p.scores.Count)
            p.scores.Add(score);
        else
            p.scores[round] = score;

        // The headers show each entry's stored totalScore, which this method does not change.
        SetPlayerHeaders(_listPlayerViewData);
        SetScoreboardScrollView(_listPlayerViewData);
    }

    public virtual void Cleanup()
    {
        _listPlayerViewData.Clear();
    }

    public virtual void Dismiss(bool needCleanup = false)
    {
        if (_isDismiss)
            return;
        _isDismiss = true;
        // Cleanup empties the stored list, so UpdateData ignores every player until InitLayer
        // stores a list again.
        if (needCleanup)
            Cleanup();
        Hide();
    }

    public void SetTitle(string title)
    {
        _lbTitle.text = title;
    }

    public virtual void SetPlayerHeaders(List<ScoreboardViewPlayerData> listPlayerViewData)
    {
        int idx = 0;
        // Stops at the smaller of the data count and the label count. For example, five players on
        // four labels fill four labels.
        int size = _listLabelPlayerName.Count;
        foreach (var it in listPlayerViewData)
        {
            if (idx >= size)
                break;
            _listLabelPlayerName[idx].Set(it.playerName, it.totalScore);
            idx++;
        }
    }

    public void SetScoreboardScrollView(List<ScoreboardViewPlayerData> listPlayerViewData)
    {
        _scoreScrollView.InitWithScoreData(listPlayerViewData);
    }

    /// <summary>
    /// Does nothing in the base class. Subclasses put the rule text and the title on screen.
    /// </summary>
    public virtual void SetGameRule(string rule, params object[] args)
    {
    }

    public void InitData(CardGameManager game, params object[] args)
    {
        var listPlayerData = new List<ScoreboardViewPlayerData>();

        foreach (var p in game.Players)
        {
            // Looks for an entry with this player's index, so a player listed twice in
            // game.Players adds only one entry.
            var item = listPlayerData.FirstOrDefault(v => v.playerId == p.GetIndex());
            if (item == null)
            {
                var playerName = string.Empty;
                // A player with an EnemyID gets that opponent character's localized name. A player
                // without one gets the localized YOU.
                if (!string.IsNullOrEmpty(p.EnemyID))
                {
                    var opplist = _gameData.GetGlobalData<OpponentCharacterSet>();
                    var meta = opplist.opponentCharacters.FirstOrDefault(o => o.id == p.EnemyID);
                    playerName = _localization.GetString(meta.localizeGroup, meta.localizeKey).ToUpper();
                }
                else
                {
                    playerName = _localization.GetString("YOU").ToUpper();
                }

                item = new ScoreboardViewPlayerData()
                {
                    playerId = p.GetIndex(),
                    playerName = playerName,
                    scores  = new List<int>(game.RoundScore.GetScores(p.Team)),
                    totalScore = game.RoundScore.GetTotalScore(p.Team),
                    rank = game.RoundScore.GetRank(p.Team),
                };
                listPlayerData.Add(item);
            }
        }

        // Orders entries by player index, whatever order game.Players gives.
        listPlayerData.Sort((x, y) => x.playerId.CompareTo(y.playerId));

        var endOfGameConfig = game.EndOfGame;
        var sGameTitle = string.Empty;
        if (endOfGameConfig.winCondition == EndOfGameConfig.WinCondition.Score)
        {
            var uniText = string.Empty;
            // A value of 0 or 1 picks the singular wording, and any other value picks the plural.
            if (endOfGameConfig.value == 0 || endOfGameConfig.value == 1)
                uniText = _localization.GetString("HE_WINS_WITH_HEART");
            else
                uniText = _localization.GetString("HE_WINS_WITH_HEARTS");

            // The localized template receives the target value as its first argument and the heart
            // wording as its second.
            sGameTitle = string.Format(_localization.GetString("FIRST_TO_REACH_POINTS_WINS"), endOfGameConfig.value, uniText);
        }
        else if (endOfGameConfig.winCondition == EndOfGameConfig.WinCondition.Round)
        {
            var uniText = string.Empty;
            if (endOfGameConfig.value == 0 || endOfGameConfig.value == 1)
                uniText = _localization.GetString("ONE_HAND_WINS");
            else
                uniText = _localization.GetString("HANDS_WINS");

            // Here the chosen text is itself the template, with the round count as its only
            // argument.
            sGameTitle = string.Format(uniText, endOfGameConfig.value);
        }

        var sGameType = string.Empty;
        if (game.GameTypeId == "Classic")
        {
            sGameType = _localization.GetString("HOW_TO_PLAY_CLASSIC");
        }
        else if (game.GameTypeId == "Omnibus")
        {
            sGameType = _localization.GetString("HOW_TO_PLAY_OMNIBUS");
        }

        var sDesc = _localization.GetString("HOW_TO_PLAY_DESC");

        // The title and the shared description are joined by a blank line and passed on with the
        // caller's args, which subclasses read to choose the title.
        InitLayer(listPlayerViewData: listPlayerData, gameRule: string.Format("{0}\n\n{1}", sGameTitle, sDesc), args: args);
    }

    public void InitDefaultData(params object[] args)
    {
        var listPlayerData = new List<ScoreboardViewPlayerData>();

        // Builds four entries. Index 0 is the local player, and indexes 1 to 3 take the first
        // three opponent characters in order.
        for (var i = 0; i < 4; ++i)
        {
            var item = listPlayerData.FirstOrDefault(v => v.playerId == i);
            if (item == null)
            {
                var playerName = string.Empty;
                if (i != 0)
                {
                    var opplist = _gameData.GetGlobalData<OpponentCharacterSet>();
                    var meta = opplist.opponentCharacters[i - 1];
                    playerName = _localization.GetString(meta.localizeGroup, meta.localizeKey).ToUpper();
                }
                else
                {
                    playerName = _localization.GetString("YOU").ToUpper();
                }

                // Each entry gets four random round scores from 0 to 25, because the int overload
                // of Random.Range excludes its upper bound. The total is their sum, and the rank
                // equals the index.
                var scores = new List<int>()
                {
                    UnityEngine.Random.Range(0, 26),
                    UnityEngine.Random.Range(0, 26),
                    UnityEngine.Random.Range(0, 26),
                    UnityEngine.Random.Range(0, 26)
                };

                item = new ScoreboardViewPlayerData()
                {
                    playerId = i,
                    playerName = playerName,
                    scores  = scores,
                    totalScore = scores.Sum(),
                    rank = i,
                };
                listPlayerData.Add(item);
            }
        }

        listPlayerData.Sort((x, y) => x.playerId.CompareTo(y.playerId));

        var dictGameType = _gameData.GetGlobalData<CardGameData>().gameTypes;
        // Picks a random game type from the configured set to supply the end-of-game text.
        var kvp = dictGameType.ElementAt(UnityEngine.Random.Range(0, dictGameType.Count));
        var gameTypeConfig = kvp.Value;
        var gameTypeId = kvp.Key;

        var endOfGameConfig = gameTypeConfig.endOfGameConfig;
        var sGameTitle = string.Empty;
        if (endOfGameConfig.winCondition == EndOfGameConfig.WinCondition.Score)
        {
            var uniText = string.Empty;
            if (endOfGameConfig.value == 0 || endOfGameConfig.value == 1)
                uniText = _localization.GetString("HE_WINS_WITH_HEART");
            else
                uniText = _localization.GetString("HE_WINS_WITH_HEARTS");

            sGameTitle = string.Format(_localization.GetString("FIRST_TO_REACH_POINTS_WINS"), endOfGameConfig.value, uniText);
        }
        else if (endOfGameConfig.winCondition == EndOfGameConfig.WinCondition.Round)
        {
            var uniText = string.Empty;
            if (endOfGameConfig.value == 0 || endOfGameConfig.value == 1)
                uniText = _localization.GetString("ONE_HAND_WINS");
            else
                uniText = _localization.GetString("HANDS_WINS");

            sGameTitle = string.Format(uniText, endOfGameConfig.value);
        }

        var sGameType = string.Empty;
        if (gameTypeId == "Classic")
        {
            sGameType = _localization.GetString("HOW_TO_PLAY_CLASSIC");
        }
        else if (gameTypeId == "Omnibus")
        {
            sGameType = _localization.GetString("HOW_TO_PLAY_OMNIBUS");
        }

        var sDesc = _localization.GetString("HOW_TO_PLAY_DESC");

        InitLayer(listPlayerViewData: listPlayerData, gameRule: string.Format("{0}\n\n{1}", sGameTitle, sDesc), args: args);
    }
}
