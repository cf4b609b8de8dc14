/*
 * Run loops once per match. It builds a fresh game and waits until the end state is reached and
 * every queued answer has run, then counts the match and redraws the summary. Each seat's input
 * request is queued as an action instead of being answered inside the game's call, and Run
 * executes one action per frame. OnGameStateChanged tallies placings and score totals at the end
 * state, and ShowResult turns them into per-seat counts and averages.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using Hearts.AI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.TrickBasedCardGame.AI;
using Zenject;

/// <summary>
/// Debug dialog (Dialogs.Simulation): plays numberSimulation whole matches of the mode's rules
/// between four computer seats, seat i playing with aiLevel[i] (passing by CardGameAI), and shows
/// how often each seat finished 1st to 4th. One answer is given per frame.
/// </summary>
public class SimulationGame : BaseDialog
{
    public class Argument
    {
        public string gameModeId;
        public int numberSimulation;
        /// <summary>
        /// Indexed by seat index. Its count sets the size of both tally arrays.
        /// </summary>
        public List<LevelConfig> aiLevel = new List<LevelConfig>();
    }

    [SerializeField] private TextMeshProUGUI _txtResult;
    [SerializeField] private ISMCTSCardAI _cardAI;

    [Inject] private GameData _gameData;

    private Argument _argument;
    private CardGameManager _game;
    private bool _matchEnded;
    private Queue<System.Action> _answers = new Queue<System.Action>();
    /// <summary>
    /// [seat, rank] holds how many matches that seat finished at that 0-based rank.
    /// </summary>
    private int[,] _placings;
    private int[] _totalScores;
    private int _matchesPlayed;

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);
        _argument = (Argument)args[0];
        _placings = new int[_argument.aiLevel.Count, _argument.aiLevel.Count];
        _totalScores = new int[_argument.aiLevel.Count];
        _matchesPlayed = 0;
        // Tallies are reset here, so each showing of the dialog starts counting from zero.
        StartCoroutine(Run());
    }

    public override void OnHide(params object[] args)
    {
        // Stops the run loop, so hiding the dialog ends the simulation partway through.
        StopAllCoroutines();
        base.OnHide(args);
    }

    private IEnumerator Run()
    {
        while (_matchesPlayed < _argument.numberSimulation)
        {
            StartMatch();
            // Keeps stepping until the end state has been seen and the queue is empty, so no late
            // answer lands in the next game.
            while (!_matchEnded || _answers.Count > 0)
            {
                if (_answers.Count > 0)
                {
                    _answers.Dequeue()();
                }
                yield return null;
            }
            _matchesPlayed++;
            // The summary is redrawn after every match, not only after the last one.
            ShowResult();
        }
    }

    private void StartMatch()
    {
        var mode = _gameData.GetGlobalData<GameModeConfig>().Modes.First(m => m.ModeId == _argument.gameModeId);
        var cardGameData = _gameData.GetGlobalData<CardGameData>();
        var difficulty = _gameData.GetGlobalData<GameSettingData>().gameDifficult;

        _matchEnded = false;
        _answers.Clear();
        // Each match gets its own manager, and handlers attach to that instance only.
        _game = new CardGameManager();
        _game.SetupConfig(_gameData, cardGameData.gameTypes[mode.GameRuleId], mode.GameRuleId, (int)difficulty);
        _game.onGameStateChanged += OnGameStateChanged;

        var model = _gameData.GetGlobalData<AIData>().GetAI(difficulty);
        foreach (var player in _game.Players)
        {
            var seat = player;
            var level = _argument.aiLevel[seat.GetIndex()];
            var ai = new CardGameAI(_game, seat, model);
            // Queueing defers the answer to a later frame of Run instead of running it inside the
            // game's request.
            seat.onInputRequired += (inputType) => _answers.Enqueue(() => Answer(seat, level, ai, inputType));
        }

        _cardAI.Setup(_game, _game.GameTypeId);
        _game.StartGame();
    }

    private void Answer(TrickPlayer player, LevelConfig level, CardGameAI ai, TrickPlayer.InputType inputType)
    {
        switch (inputType)
        {
            case TrickPlayer.InputType.PLAY_CARD:
                // Card play uses the shared search AI. The result arrives in a callback, and the
                // seat's level picks the card from the node.
                _cardAI.DeterminePlay(player, level.minSimulation, (node) =>
                {
                    player.PlayCardFromHand(level.Determine(node, player));
                });
                break;
            case TrickPlayer.InputType.PASS_CARDS:
                // Passing uses the per-seat CardGameAI, so a seat's level does not affect which
                // cards it passes.
                player.PassCards(ai.DetermineCardsToPass(player.GetHand().GetCards()));
                break;
            case TrickPlayer.InputType.BID:
                // Bids always take the first viable option.
                player.SetBid(player.GetViableBids()[0]);
                break;
        }
    }

    private void OnGameStateChanged(CardGameState state)
    {
        if (state != _game.EndGameState)
        {
            return;
        }

        var line = new StringBuilder();
        // The count shows +1 because _matchesPlayed rises only after Run leaves its wait loop.
        line.AppendFormat("Simulation {0}/{1}:", _matchesPlayed + 1, _argument.numberSimulation);
        foreach (var player in _game.Players)
        {
            int seat = player.GetIndex();
            int rank = _game.RoundScore.GetRank(player.Team);
            int score = _game.RoundScore.GetTotalScore(player.Team);
            // The rank comes from GetRank and is 0-based, matching the printed rank + 1.
            _placings[seat, rank]++;
            _totalScores[seat] += score;
            line.AppendFormat(" AI {0}: {1} pts, rank {2};", seat, score, rank + 1);
        }
        Debug.Log(line.ToString());
        _matchEnded = true;
    }

    private void ShowResult()
    {
        var result = new StringBuilder();
        result.AppendFormat("{0} / {1} matches\n", _matchesPlayed, _argument.numberSimulation);
        for (int seat = 0; seat < _totalScores.Length; seat++)
        {
            result.AppendFormat("AI {0} (level {1}): 1st {2} - 2nd {3} - 3rd {4} - 4th {5} - average {6:0.0} pts\n",
                seat, _argument.aiLevel[seat].level,
                _placings[seat, 0], _placings[seat, 1], _placings[seat, 2], _placings[seat, 3],
                (float)_totalScores[seat] / _matchesPlayed);
        }
        _txtResult.text = result.ToString();
        Debug.Log(result.ToString());
    }
}
