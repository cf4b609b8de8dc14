/*
 * Card-play state action. On entry it listens to every player's card-played event and waits for
 * the local player's PLAY_CARD input, which opens the card-play UI. The first card played by
 * anyone detaches those listeners, starts the play animation and finishes the state when that
 * animation completes.
 */
using Zenject;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using LanvaTia.CardEngine;

using LanvaTia.TrickBasedCardGame;

using LanvaTia.GameKit.Match;

using LanvaTia.App.Core.Event;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

using Hearts;

public class PlayingAction : BaseGameAction
{
    public PlayCardAnim playCardAnim;

    public PlayerView playerView;
    public GameView gameView;
    private float _timeCountDown = 10;
    Sequence _sequence;

    public override void OnSetup()
    {
       
    }

    public override void OnStateEnter()
    {
        Game.Players.ForEach(p => { p.onCardPlayed += OnCardPlayed; });
		RequiredInput(TrickPlayer.InputType.PLAY_CARD, RequiredPlayCard);
	}

    public override void OnExit()
    {
        if(_sequence != null)
        {
            _sequence.Kill();
        }
    }

    void RequiredPlayCard()
    {
        playerView.BeginPlayCard();
        // Endless loop of 10-second intervals with no callbacks. It is killed when a card is
        // played or when the state exits.
        _sequence = DOTween.Sequence().AppendInterval(_timeCountDown).SetLoops(-1);
    }

    void OnCardPlayed(TrickPlayer player, Card card)
    {
        if(_sequence != null)
        {
            _sequence.Kill();
        }
        // Detaching every listener here means only the first card played in this state is
        // animated.
        Game.Players.ForEach(p => { p.onCardPlayed -= OnCardPlayed; });
        playCardAnim.PlayCard(Game, player, card);
        // Assigns the completion callback rather than adding to it, so handlers do not pile up
        // over repeated entries.
        playCardAnim.onPlayCardComplete = FinishState;
    }
}
