/*
 * Saves a hand's cards into a plain list and later rebuilds a hand from that list, taking each
 * card out of the given deck before adding it to the hand.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.AI
{
    public class HandArgument
    {
        public List<Card> Cards = new List<Card>();

        public void Copy(Hand srcHand)
        {
            this.Cards.Clear();
            this.Cards.AddRange(srcHand.GetCards());
        }

        public void Fill(Hand destHand, Deck deckToDrawFrom)
        {
            // The hand is cleared first, so after Copy this recreates the saved hand in the same
            // card order.
            destHand.Clear();
            for (int i = 0; i < this.Cards.Count; i++)
            {
                Card card = this.Cards[i];
                deckToDrawFrom.RemoveCard(card);
                destHand.AddCard(card);
            }
        }
    }
}
