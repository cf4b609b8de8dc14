/*
 * Captures a trick pile as its cards plus, for each card, the index of the trick player who played
 * it, and rebuilds a pile in another game from that. Copy reads a source pile and game. Fill
 * clears the destination pile, removes each card from that game's deck, and re-adds the card with
 * the player found at the stored index.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.AI
{
    public class PileArgument
    {
        // We'll convert the references over to indexes so that we can use it between the simulated game and the regular game.
        public List<Card> Cards = new List<Card>();
        public Dictionary<Card, int> CardPlayers = new Dictionary<Card, int>();

        public void AddCard(Card card, int playerIdx)
        {
            this.Cards.Add(card);
            // Dictionary.Add throws on a duplicate key, so the same card cannot be recorded twice
            // in one pile.
            this.CardPlayers.Add(card, playerIdx);
        }

        public void Copy(Pile srcPile, CardGameManager srcGame)
        {
            this.Cards.Clear();
            this.CardPlayers.Clear();
            for (int i = 0; i < srcPile.GetCards().Count; i++)
            {
                Card card = srcPile.GetCards()[i];
                CardPlayer cardPlayer = srcPile.GetPlayerForCard(card);
                int trickPlayerIdx = srcGame.GetTrickPlayerForCardPlayer(cardPlayer).GetIndex();
                this.AddCard(card, trickPlayerIdx);
            }
        }

        public void Fill(Pile destPile, CardGameManager destGame)
        {
            destPile.Clear();
            for (int i = 0; i < this.Cards.Count; i++)
            {
                Card card = this.Cards[i];
                // The index is resolved against destGame's player list, so it maps to whichever
                // player sits at that position there.
                int trickPlayerIdx = this.CardPlayers[card];
                destGame.Table.Deck.RemoveCard(card);
                destPile.AddCard(card, destGame.Players[trickPlayerIdx].cardPlayer);
            }
        }
    }
}
