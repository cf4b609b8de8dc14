/*
 * Card-passing step after bidding. When the post-bidding state has a HandlePassing operation and
 * the passing style is not KEEP, it waits for the local PASS_CARDS input and then shows the pass
 * UI. A click accepted by the player view plays a timed passing animation, tracks events and
 * finishes the state. Otherwise the state finishes at once.
 */
using Zenject;
using DG.Tweening;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using LanvaTia.CardEngine;

using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;

using LanvaTia.GameKit.Match;
using LanvaTia.TrickBasedCardGame.Operations;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

public class PostBiddingAction : BaseGameAction
{
    [Inject]
    GameEventManager _gameEvent;

	public PassCardAnim passCardAnim;
    public FanView fanView;
	public PassCardUI passCardUI;
    public PlayerView playerView;

    public override void OnSetup()
    {
       
    }

    public override void OnStateEnter()
    {
        HandlePassing handlePassing =  Game.PostBiddingState.GetOperation<HandlePassing>();
        TopCardSwap topCardSwap =  Game.PostBiddingState.GetOperation<TopCardSwap>();

        if (handlePassing != null && Game.CardPasser.GetCurrentPassingStyle(Game) != CardPassingConfig.CardPassingStyle.KEEP)
        {
            RequiredInput(TrickPlayer.InputType.PASS_CARDS, PassCardEnter);
        }
        else
        { 
            FinishState();
        }
    }

    void PassCardEnter()
    {
        passCardAnim.BackUpAnim();

        passCardAnim.SetupPassCard(Game);

        passCardUI.Show();
        playerView.BeginPassCard();
        // Assigns rather than adds the handler, so repeated entries do not stack click callbacks.
        passCardUI.onClickPassCard = OnClickPassCard;
    }

    void OnClickPassCard()
    {
        // Clicks that the player view does not allow are ignored, and the pass UI stays open.
        if(playerView.IsAllowPassCard() == true)
        {
            PassCardExit();
        }
    }

    void PassCardExit()
    {
        // Captured before the view and UI calls, so the tracked list holds the cards that were in
        // the pass slots at click time.
        List<Card> passedCards = playerView.slotPassCards.Select(slot => slot.cardView.Card).ToList();

        playerView.OnClickPassCard();
        passCardUI.PassCard();

        _gameEvent.Track(388111105, null);

        // Timeline: 0.3 s, start the animation, 1 s, pass the cards, 1 s, reset the animation. The
        // tracking call and FinishState run about 2.3 s after the click.
        DOTween.Sequence()
            .AppendInterval(0.3f)
            .AppendCallback(passCardAnim.StartAnim)
            .AppendInterval(1f)
            .AppendCallback( playerView.DoPassCard)
            .AppendInterval(1f)
            .AppendCallback(passCardAnim.ResetAnim)
            .OnComplete(() =>
            {
                _gameEvent.Track(499356674, passedCards);

                FinishState();
            });
    }
}
