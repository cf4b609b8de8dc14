/*
 * Turns card game events into lines spoken by the characters. Start registers this object with the
 * game event manager for the round start event. Setup subscribes to trick and round completion and
 * to seat 0's input and card events, so it must receive the CardGameManager before those events
 * fire. Each trigger maps to a TableTalkPosition and picks a message through
 * GameData.TableTalkChooseMessage for each speaking seat other than seat 0. The localized text
 * goes to every registered listener whose CharacterID matches, and an idle line waits on a
 * two-second timer that a played card cancels.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.TrickBasedCardGame.Operations;
using Zenject;

/// <summary>
/// Listens for round start, completed tricks and rounds, and the local player's turns. It passes
/// chosen lines to the listeners of the speaking character.
/// </summary>
public class TableTalkSystem : MonoBehaviour, IGameEventHandler
{
    public const string TranslationGroup = "TableTalk";

    /// <summary>
    /// HandleEvent acts only on this id and ignores every other event.
    /// </summary>
    private const int StartRoundEventId = -442728045;

	[InjectAttribute]
    private GameEventManager _gameEvent = null;
	[InjectAttribute]
    private GameData _gameData = null;
	[InjectAttribute]
	private LocalizationManager _localization = null;

    private CardGameManager _cardGame;
    /// <summary>
    /// Filled through Regis; duplicates are not filtered, so a listener added twice receives each
    /// line twice.
    /// </summary>
    public List<TableTalkListener> listerners = new List<TableTalkListener>();

    // Use this for initialization
    void Start()
    {
        _gameEvent.AddListener(this);
    }

    private void OnDestroy()
    {
        _gameEvent.RemoveListener(this);
    }

    public void HandleEvent(int eventId, object data)
    {
        if (eventId == StartRoundEventId)
        {
            StartCoroutine(StartRound());
        }
    }

    public void Setup(CardGameManager cardGame)
    {
        _cardGame = cardGame;
        _cardGame.TrickCompleteState.onComplete += TrickComplete;
        _cardGame.RoundCompleteState.onComplete += RoundComplete;
        _cardGame.Players[0].onInputRequired += InputRequired;
        _cardGame.Players[0].onCardPlayed += PlayerCard;
    }

    public void Regis(TableTalkListener listener)
    {
        listerners.Add(listener);
    }

    public void TrickComplete()
    {
        // Nothing is said when seat 0 takes the trick. Otherwise the winner's score change picks
        // the position, and a change of zero says nothing.
        WinningPlayerCapturesTrick operation = _cardGame.TrickCompleteState.GetOperation<WinningPlayerCapturesTrick>();
        int winningPlayerIndex = operation.Information.winningPlayerIndex;
        if (winningPlayerIndex == 0)
        {
            return;
        }

        List<int> changeScores = operation.Information.changeScores;
        int winScore = changeScores[winningPlayerIndex];
        TrickPlayer player = _cardGame.GetPlayerAtIndex(winningPlayerIndex);

        // A positive change maps to TRICK_TAKEN_NEGATIVE and a negative change maps to
        // TRICK_TAKEN_POSITIVE.
        if (winScore > 0)
        {
            Message(player.EnemyID, TableTalkPosition.TRICK_TAKEN_NEGATIVE);
        }
        else if (winScore < 0)
        {
            Message(player.EnemyID, TableTalkPosition.TRICK_TAKEN_POSITIVE);
        }
    }

    public void RoundComplete()
    {
        foreach (TrickPlayer player in _cardGame.Players)
        {
            if (player.GetIndex() == 0) continue;

            int rank = _cardGame.PlayerRankAtRound(player);

            // Rank 0 is first place. Every other rank uses ROUND_COMPLETED_NEGATIVE.
            Message(player.EnemyID, rank == 0 ? TableTalkPosition.ROUND_COMPLETED_POSITIVE : TableTalkPosition.ROUND_COMPLETED_NEGATIVE);
        }
    }

    IEnumerator StartRound()
    {
        // Waits one frame after the round start event before reading RoundNumber.
        yield return null;

        // Round 1 triggers SHUFFLE_ROUND_1 and later rounds trigger SHUFFLE_AFTER_ROUND_1.
        // SHUFFLE_ALL_ROUND follows in every round, and because each call builds its own sequence,
        // both sets of lines play during the same time.
        if (_cardGame.RoundNumber == 1)
        {
            Message(TableTalkPosition.SHUFFLE_ROUND_1);
        }

        if (_cardGame.RoundNumber > 1)
        {
            Message(TableTalkPosition.SHUFFLE_AFTER_ROUND_1);
        }

        Message(TableTalkPosition.SHUFFLE_ALL_ROUND);
    }

    void Message(TableTalkPosition position)
    {
        Sequence sq = DOTween.Sequence();
        // Seat 0 is skipped; with four players, seats 1, 2 and 3 speak at 0, 0.5 and 1 second. The
        // player local is declared inside the loop, so each callback keeps its own seat.
        for (int i = 1; i < _cardGame.Players.Count; i++)
        {
            TrickPlayer player = _cardGame.GetPlayerAtIndex(i);
            sq.AppendCallback(delegate ()
            {
                Message(player.EnemyID, position);
            });

            sq.AppendInterval(0.5f);
        }
    }

    void Message(string character, TableTalkPosition position)
    {
        // The message is chosen, and its miss counters updated, even when no listener matches the
        // character.
        TableTalkMessage message = _gameData.TableTalkChooseMessage(character, position);
        if (message == null) return;

        foreach (TableTalkListener listener in listerners)
        {
            if (listener.CharacterID() == character)
            {
                string text = _localization.GetString((TranslationGroup), message.messageKey);
                listener.Message(text, message.animation, message.duration);
            }
        }
    }

    Sequence waitting;
    void InputRequired(TrickPlayer.InputType inputType)
    {
        if (inputType != TrickPlayer.InputType.PLAY_CARD) return;

        // Starts a two-second wait when seat 0 must play a card; if the wait runs out, Idle asks
        // the other seats for IDLE lines.
        waitting = DOTween.Sequence().AppendInterval(2f).OnComplete(Idle);
    }

	void PlayerCard(TrickPlayer player, Card card)
	{
        // A card played by seat 0 stops the pending wait, so no idle line follows.
        if (waitting != null)
        {
            if (!waitting.IsComplete())
            {
                waitting.Kill();
            }
        }
	}

    void Idle()
    {
        Message(TableTalkPosition.IDLE);
    }
}
