/*
 * Drives a computer seat. It listens for input requests from its TrickPlayer, waits a random think
 * time using a DOTween interval, and then passes cards, bids or plays a card. SetPlayer must run
 * before any request, because it subscribes to the event and loads the level that PlayCard reads.
 */
using System.Collections.Generic;
using Hearts;
using Hearts.AI;
using Hearts.UI;
using HutongGames.PlayMaker;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.TrickBasedCardGame.AI;
using Zenject;
using DG.Tweening;
#pragma warning disable

public class AIPlayerView : BasePlayerView
{
    public EPlayerPosition _position;
    private float m_InputDelayTimer;
    private bool m_IsPerformingAIInput = false;
    private TrickPlayer.InputType m_InputType;
    public LevelConfig AILevel { get; private set; }

    protected TrickPlayer _player;
    private CardGameAI _ai;
    public PlayerUIView uiView;

    [SerializeField] ISMCTSCardAI _cardAI;
    [Inject] private GameData _gameData;

    public void SetAiLevel(Hearts.AI.LevelConfig level)
    {
        this.AILevel = level;
    }

    private void PassCards()
    {
        _player.PassCards(_ai.DetermineCardsToPass(_player.GetHand().GetCards()));
    }

    private void PlayCard()
    {
        // The search runs with the level's minSimulation count. The callback receives the summary,
        // the level picks a card from it, and only then is that card played from the hand.
        _cardAI.DeterminePlay(_player, AILevel.minSimulation, (sumary) =>
        {
            var card = AILevel.Determine(sumary, _player);
            _player.PlayCardFromHand(card);
        });
    }

    private void Bid()
    {
        // Takes whichever bid the player lists first among its viable bids.
        Bid highBid = _player.GetViableBids()[0];
        _player.SetBid(highBid);
    }

    public void SetPlayer(TrickPlayer player, CardGameAI ai)
    {
        _player = player;
        _ai = ai;
        _player.onInputRequired += InputRequested;
        var oppData = _gameData.GetGlobalData<OpponentCharacterSet>().Find(_player.EnemyID);
        // Replaces any level set earlier through SetAiLevel with the level named in this
        // opponent's data.
        this.AILevel = _gameData.GetGlobalData<AIData>().Level(oppData.level);
        GetComponentInChildren<PlayerUIDispatcher>().SetTrickPlayer(player);
    }

    public void InputRequested(TrickPlayer.InputType inputType)
    {
        // Maps the three handled input types to actions. Any other type makes the dictionary
        // indexer below throw KeyNotFoundException.
        Dictionary<TrickPlayer.InputType, System.Action> TABLE = new Dictionary<TrickPlayer.InputType, System.Action>()
        {
            { TrickPlayer.InputType.PLAY_CARD, PlayCard },
            { TrickPlayer.InputType.PASS_CARDS, PassCards },
            { TrickPlayer.InputType.BID, Bid }
        };

        var preform = TABLE[inputType];
        var thinkTime = _gameData.SpeedConfig().aiThinkTime.time.Random();

        var sequence = DOTween.Sequence();
        // The chosen action runs only when the interval completes, so every AI move lags the
        // request by the think time.
        sequence.AppendInterval(thinkTime).Play().OnComplete(()=> {
            preform();
        });
    }
}
