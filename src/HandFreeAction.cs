/*
 * PlayMaker state for an idle hand. It binds tap and drag handlers on the fan's cards, and in the
 * pass phase on the chosen cards too. A first tap selects and highlights a card. A second tap, or
 * a frame click when enabled, sends the card to a trigger, where it is played or chosen. Dragging
 * fires an FSM event to hand control to a dragging state, after storing the pointer in the fan.
 */
using HutongGames.PlayMaker;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using LanvaTia.App.Core.Event;
using Zenject;

public class HandFreeAction : BaseFanViewAction
{
    public FsmEvent         eventHandOff;
    public FsmEvent         eventCardHandOn;
    public FsmEvent         eventCardChosenHandOn;
    
    [Inject] private GameEventManager _gameEvent;

    public override void OnEnter()
    {
        // Exceptions while entering are logged instead of thrown, so a failed registration does
        // not propagate out of the state.
        try
        {
            base.OnEnter();
        
            RegisterEvent();
        
            RegisterCardSelected(CardSelected);   
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    public override void OnExit()
    {
        base.OnExit();
        RemoveEvent();
    }

    

    private void OnTapCard(CardView card, PointerEventData pnt)
    {
        CardView prevCardSelected = CardSelected;

        if (prevCardSelected != null && prevCardSelected != card)
        {
            prevCardSelected.SetHightLight(false);
        }

        // Tracking fires only when the tapped card differs from the current selection.
        if (prevCardSelected != card)
        {
            _gameEvent.Track(GameEventName.card_drag);
        }

        CardSelected = card;

        // RegisterEvent resets every card listener, so RegisterCardSelected must come after it.
        // Otherwise a second tap would run OnTapCard again instead of OnTapAgain.
        RegisterEvent();

        CardSelected.SetHightLight(true);

        fan.SelectedCard(CardSelected);

        RegisterCardSelected(CardSelected);
    }

    private void RegisterCardSelected(CardView card)
    {
        if (card != null)
        {
            // Once a card is selected, tapping it again or clicking a frame sends it to a target.
            card.listener.OnTap              = OnTapAgain;
            playerView.OnClickFrame = OnClickFrame;
        }
    }

    private void OnTapAgain(CardView card, PointerEventData pnt)
    {
        // A double tap does nothing when there is no default trigger.
        var target = DefaultTrigger();
        if (target == null)
        {
            return;
        }

        ChosenCard(card, target, "double_tap");
    }

    private void ChosenCard(CardView card, CardTrigger target, string playStyle)
    {
        // Listeners and the frame handler are removed first, so no new input starts while the card
        // is in flight.
        RemoveEvent();

        CardSelected = null;

        playerView.OnClickFrame = null;

        card.SetHightLight(false);

        playerView.PlayCardChooseBegin(card, target.gameObject);

        fan.HideCard(card);
        
        MoveCard(card, target.gameObject).OnComplete(delegate
        {
            card.RestoreOrder();
            
            // In the pass phase the card is chosen and input is re-enabled. While playing, the
            // card is played and the FSM moves to hand-off.
            if (!isPlayingCard.Value)
            {
                playerView.ChooseCard(card, target.gameObject);
                RegisterEvent();
            }
            else
            {
                playerView.PlayCardChoose(card, target.gameObject, playStyle);
                Fsm.Event(eventHandOff);
            }     
        });
        
        _gameEvent.Track(GameEventName.drop_card);
    }

    private void ChosenPassCardRemove(CardView card)
    {
        RemoveEvent();

        playerView.RemoveChosenCard(card);

        fan.RestoreCard(card);

        // The card goes back to its fan slot over 0.2s, 0.05s and 0.05s, and listeners are
        // re-registered only once the sequence finishes.
        DOTween.Sequence().Append(card.transform.DOLocalMove(Vector3.zero, 0.2f)).Append(card.transform.DOLocalRotate(Vector3.zero, 0.05f)).Append(card.transform.DOScale(Vector3.one, 0.05f)).AppendCallback(RegisterEvent);
    }

    private void RegisterEvent()
    {
        var playableCards = playerView.Player.GetPlayableCards();
        foreach (var card in fan.CardViews())
        {
            card.listener.Reset();
            // A card is interactive only if a default trigger exists and either this is not the
            // playing phase or the card is among the player's playable cards.
            if (DefaultTrigger() != null && (!isPlayingCard.Value || playableCards.Contains(card.Card)))
            {
                card.listener.OnTap       = OnTapCard;
                card.listener.OnBeginDrag = OnDragCard;
                card.IsPlayable           = true;
            }
            else
            {
                card.listener.OnTap = null;
                card.IsPlayable     = false;
            }
        }

        // Outside the playing phase, chosen cards get tap-to-remove and drag handlers.
        if (!isPlayingCard.Value)
        {
            var chosenCards = playerView.GetChosenCards();
            foreach (var card in chosenCards)
            {
                card.listener.Reset();
                card.listener.OnTap = delegate (CardView cv, PointerEventData p)
                {
                    ChosenPassCardRemove(cv);
                };
                card.listener.OnBeginDrag = OnDragCardChosen;
            }
        }
    }

    private void RemoveEvent()
    {
        foreach (var card in fan.CardViews())
        {
            card.listener.Reset();
        }

        playerView.OnClickFrame = null;

        var chosenCards = playerView.GetChosenCards();
        foreach (var card in chosenCards)
        {
            card.listener.Reset();
        }
    }

    private void OnDragCard(CardView card, PointerEventData pnt)
    {
        CardView prevCardSelected = CardSelected;
        if (prevCardSelected != card)
        {
            if (prevCardSelected != null)
            {
                prevCardSelected.SetHightLight(false);
            }

            CardSelected = card;
            CardSelected.SetHightLight(true);
            fan.SelectedCard(CardSelected);
        }

        // The pointer is stored on the fan before firing the event, so the dragging state can read
        // it on entry.
        fan.dragPnt = pnt;
        Fsm.Event(eventCardHandOn);
    }

    private void OnDragCardChosen(CardView card, PointerEventData pnt)
    {
        CardView prevCardSelected = CardSelected;
        // Highlights change only when some card was already selected; the fan's own selection is
        // cleared because the card is not in the fan.
        if (prevCardSelected != null)
        {
            if (prevCardSelected != null)
            {
                prevCardSelected.SetHightLight(false);
            }

            card.SetHightLight(true);
            fan.SelectedCard(null);
        }

        CardSelected = card;
        fan.dragPnt = pnt;
        Fsm.Event(eventCardChosenHandOn);
    }
    
    private void OnClickFrame(CardTrigger target)
    {
        // A frame click acts only when the click-frame option is enabled, and it uses the current
        // selection as the card.
        if (CardConfig.clickFrame.enable)
        {
            ChosenCard(CardSelected, target, "click_frame");
        }
    }
}
