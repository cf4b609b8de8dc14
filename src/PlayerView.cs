/*
 * Shows the local player's hand in a fan and runs two phases: choosing cards to pass, and playing
 * one card to the trick. SetPlayer binds a TrickPlayer and copies its hand into fanView.
 * BeginPassCard and BeginPlayCard then choose which hand-change callback runs and which drop
 * targets are enabled, either the pass slots or the single play trigger. Slots keep the CardViews
 * dropped into them, and the pass button becomes interactable only when every slot is filled. The
 * fan is locked and unlocked through events sent to its PlayMaker state machine, and frame clicks
 * reach OnClickFrame only for triggers valid in the current phase.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;
using Zenject;

public class PlayerView : BasePlayerView {

    public FanView                          fanView;
    /// <summary>
    /// Each slot pairs a drop trigger with the card placed on it; a null cardView means the slot is
    /// empty.
    /// </summary>
    public List<SlotPassCard>    slotPassCards;
    public Transform                        cardPos;

    /// <summary>
    /// Time.time recorded in BeginPlayCard, used to report turn_duration in PlayCardChoose.
    /// </summary>
    float                                   _startPlayTime;

    [SerializeField]
    private Animator          _playCardAnim;

    [SerializeField]
    private CardTrigger       _playCardTrigger;

    [SerializeField]
    private Button            _btnPassCard;

    public CardTrigger PlayCardTrigger { get { return _playCardTrigger; } }

    [Inject]
    private GameData _gameData = null;

    [Inject]
    private GameEventManager _event = null;



    [System.Serializable]
    public class SlotPassCard
    {
        public CardView cardView;
        public CardTrigger trigger;
    }

    /// <summary>
    /// Must run before any member that reads _player. It refreshes the fan at once and passes the
    /// player to the PlayerUIDispatcher found among the children.
    /// </summary>
    public void SetPlayer(TrickPlayer player)
    {
        _player = player;
        Hand hand = _player.GetHand();
        OnHandContentsChanged();
        GetComponentInChildren<PlayerUIDispatcher>().SetTrickPlayer(player);
    }

    /// <summary>
    /// Replaces the fan's contents with the hand's full card list; BeginPlayCard installs this as
    /// the hand callback.
    /// </summary>
    public void OnHandContentsChanged()
    {
        Hand hand = _player.GetHand();
        List<Card> cards = hand.GetCards();
        fanView.SetCards(cards);
    }

    /// <summary>
    /// Pass-phase callback that reacts only when exactly three hand cards are missing from the fan.
    /// Example: the fan holds 10 cards and the hand holds those 10 plus 3 others, so those 3 go to
    /// fanView.PassCard. Any other count is ignored.
    /// </summary>
    private void OnPassCardChanged()
    {
        Hand newHand = _player.GetHand();
        List<Card> cards = newHand.GetCards();
        List<Card> crdOnFan = fanView.Cards();
        cards = cards.Where(c => !crdOnFan.Contains(c)).ToList();
        if (cards.Count == 3)
        {
            fanView.PassCard(cards);
        }
    }

    /// <summary>
    /// Only disables the button and locks the fan; DoPassCard is what hands the cards to the
    /// player.
    /// </summary>
    public void OnClickPassCard()
    {
        List<CardView> cards = slotPassCards.Select(s => s.cardView).ToList();
        DenyPassCard();
        HandOff();
    }

    /// <summary>
    /// Expects every slot to be filled (see IsAllowPassCard), since an empty slot's null cardView
    /// is dereferenced. Cards are passed in slot order.
    /// </summary>
    public void DoPassCard()
    {
        List<Card> cards = slotPassCards.Select(s => s.cardView.Card).ToList();
        _player.PassCards(cards);
        HandOff();
    }

    /// <summary>
    /// True when no slot is empty, which also holds for an empty slot list.
    /// </summary>
    public bool IsAllowPassCard()
    {
        int countEmpty = slotPassCards.Count(c => c.cardView == null);
        return countEmpty == 0;
    }

    public void HandFree(bool isPlayingCard)
    {
        // The FSM bool is set before the event is sent, so it is already in place when HAND_FREE
        // is handled.
        fanView.fsm.FsmVariables.GetFsmBool("Is_Playing_Card").Value = isPlayingCard;
        fanView.fsm.SendEvent("HAND_FREE");
    }

    public void HandOff()
    {
        fanView.fsm.SendEvent("HAND_OFF");
    }

    /// <summary>
    /// Destroys every card object held in a slot, empties the slot and re-enables all triggers.
    /// </summary>
    public void ResetPassCard()
    {

        foreach (var item in slotPassCards)
        {
            if (item.cardView != null)
            {
                Destroy(item.cardView.gameObject);
                item.cardView = null;
            }
            item.trigger.SetEnable(true);
        }
    }

    public void BeginPassCard()
    {
        foreach (var item in slotPassCards)
        {
            item.trigger.SetEnable(true);
        }
        _playCardTrigger.SetEnable(false);
        DenyPassCard();
        // Assignment replaces any earlier callback instead of adding to it, so only pass-phase
        // logic runs on hand changes.
        _player.GetHand().onHandContentsChanged = OnPassCardChanged;
        HandFree(false);
    }

    public void CheckAllowPassCard()
    {
        if (IsAllowPassCard())
        {
            _btnPassCard.interactable = true;
        }
        else
        {
            _btnPassCard.interactable = false;
        }
    }

    public void DenyPassCard()
    {
        _btnPassCard.interactable = false;
    }

    public Action<CardTrigger> OnClickFrame;

    /// <summary>
    /// Forwards the click only if the trigger belongs to a still-empty slot and a handler is
    /// attached.
    /// </summary>
    public void OnFrameClickPass(CardTrigger trigger)
    {
        List<CardTrigger> cards = slotPassCards.Where(s => s.cardView == null).Select(s => s.trigger).ToList();
        if (cards.Contains(trigger) && OnClickFrame != null)
        {
            OnClickFrame(trigger);
        }
    }

    public List<CardTrigger> GetSlotCards()
    {
        return slotPassCards.Where(s => s.cardView == null).Select(s => s.trigger).ToList();
    }

    public List<CardView> GetChosenCards()
    {
        return slotPassCards.Where(s => s.cardView != null).Select(s => s.cardView).ToList();
    }

    public void ChooseCard(CardView card, GameObject slot)
    {
        // Slots are matched by the trigger's GameObject; a target that is not a slot is ignored.
        SlotPassCard s = slotPassCards.FirstOrDefault(a => a.trigger.gameObject == slot);
        if (s == null)
        {
            return;
        }

        s.cardView = card;
        // Disabling the filled slot's trigger stops it from taking a second card.
        s.trigger.SetEnable(false);
        CheckAllowPassCard();
    }

    public void RemoveChosenCard(CardView card)
    {
        SlotPassCard s = slotPassCards.FirstOrDefault(a => a.cardView == card);
        if (s == null)
        {
            return;
        }

        s.cardView = null;
        s.trigger.SetEnable(true);
        // The button is always disabled here because at least one slot is now empty.
        DenyPassCard();
    }

    /// <summary>
    /// Returns null for a card that is in no slot. A null argument matches the first empty slot and
    /// returns its trigger.
    /// </summary>
    public CardTrigger GetCardTrigger(CardView cardView)
    {
        SlotPassCard s = slotPassCards.FirstOrDefault(a => a.cardView == cardView);
        if (s == null)
        {
            return null;
        }
        return s.trigger;
    }

    public void BeginPlayCard()
    {
        foreach (var item in slotPassCards)
        {
            item.trigger.SetEnable(false);
        }
        _playCardTrigger.SetEnable(true);
        DenyPassCard();
        _startPlayTime = Time.time;
        // Switches the hand callback back to a full fan refresh for the play phase.
        _player.GetHand().onHandContentsChanged = OnHandContentsChanged;
        List<Card> cards = _player.GetPlayableCards();
        _playCardTrigger.SetEnable(true);
        var cardViews = fanView.CardViews();
        foreach (var i in cardViews)
        {
            Card card = i.Card;
            // A card is enabled and playable only if it is in GetPlayableCards; a null list makes
            // every card unplayable.
            bool isPlayable = cards != null && cards.Contains(card);
            i.IsEnable = isPlayable;
            i.IsPlayable = isPlayable;
        }
        _playCardAnim.SetTrigger("show");
        HandFree(true);
    }

    /// <summary>
    /// Once a card is picked, every other card loses its playable flag and is deselected, so only
    /// the chosen one stays active.
    /// </summary>
    public void PlayCardChooseBegin(CardView card, GameObject target)
    {
        var cardViews = fanView.CardViews();
        foreach (var i in cardViews)
        {
            if (i != card)
            {
                i.IsPlayable = false;
                i.Deselected();
            }
        }
    }

    public void PlayCardChoose(CardView card, GameObject target, string playStyle = "double_tap")
    {
        Dictionary<string, object> paramater = new Dictionary<string, object>();
        paramater.Add("card_play_style", playStyle);
        // Seconds since BeginPlayCard; for example, a phase begun at 12.0 and a card chosen at
        // 15.5 give 3.5.
        paramater.Add("turn_duration", Time.time - _startPlayTime);
        paramater.Add("card_view", card);
        _event.Track(-1747051674, paramater);
        _playCardTrigger.SetEnable(false);
        // The card is played on the model before its view is removed from the fan.
        _player.PlayCardFromHand(card.Card);
        fanView.RemoveCard(card, true);
        fanView.SetCardEnables(fanView.Cards());
        _playCardAnim.SetTrigger("hide");
    }

    /// <summary>
    /// Forwards only clicks on the play trigger, and only when a handler is attached.
    /// </summary>
    public void OnFrameClickPlay(CardTrigger trigger)
    {



        if (trigger == _playCardTrigger && OnClickFrame != null)
        {
            OnClickFrame(trigger);
        }
    }


}
