/*
 * Lets the dealer trade one card from hand for the deck's top card. While
 * numberOfTimesAPlayerHasBid is at most the player count, the dealer is asked to pass one card;
 * past that point the operation completes without asking. The reply handler draws the top card
 * into the dealer's hand, puts the passed card into the deck, removes it from the hand and
 * completes.
 */
using System;
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class TopCardSwap : CardGameOperation
    {
        private const int numberOfCardsToSwap = 1;

        private CardGameManager m_Manager;

        public TopCardSwap()
        {
        }

        public override void Handle(CardGameManager manager)
        {
            this.m_Manager = manager;

            TrickPlayer player = this.m_Manager.RoundData.GetDealer();
            bool b = false;
            if (manager.RoundData.numberOfTimesAPlayerHasBid <= manager.Players.Count) {
                b = true;
            }
            if (b) {
                player.onCardsPassed += this.PlayerPassedCards;
                player.RequestPassedCards (numberOfCardsToSwap);
            } else {
                this.Complete ();
            }
        }

        private void PlayerPassedCards(TrickPlayer player, List<Card> cards)
        {
            // A reply with the wrong count is ignored, and the handler stays subscribed for a
            // further reply.
            if (cards.Count != numberOfCardsToSwap) {
                return;
            }
            player.onCardsPassed -= this.PlayerPassedCards;

            // The draw comes before the passed card goes into the deck, so the card received was
            // already in the deck.
            Card cardDrawnFromDeck = this.m_Manager.Table.Deck.DrawTopCard ();
            player.GetHand ().AddCard (cardDrawnFromDeck);

            this.m_Manager.Table.Deck.AddCardList (cards);

            for (int i = 0; i < cards.Count; ++i) {
                player.GetHand ().RemoveCard (cards [i]);
            }

            this.Complete ();
        }
    }
}
