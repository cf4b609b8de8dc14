using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public class DefaultDealer : AbstractDealer
    {
        private CardPlayingConfig m_Config;

        public DefaultDealer(CardPlayingConfig cardPlayingConfig)
        {
            m_Config = cardPlayingConfig;
        }

        /// <summary>
        /// Deals one card at a time, starting with the player after the dealer, until each hand is
        /// full or the deck runs out.
        /// </summary>
        public override void FillPlayersHands(CardGameManager manager)
        {
            int numberOfCardsToReturn = m_Config.numberOfCardsInHand * manager.Players.Count;

            int cardsDealt = 0;
            int playerIndex = manager.RoundData.GetDealer().GetIndex();

            while (!manager.Table.Deck.isEmpty && cardsDealt < numberOfCardsToReturn)
            {
                // The index moves before each draw, so the dealer gets the last card of each lap.
                cardsDealt++;

                if (manager.IsDirectionOfPlayClockwise())
                {
                    playerIndex++;
                    if (playerIndex >= manager.Players.Count)
                    {
                        playerIndex = 0;
                    }
                }
                else
                {
                    playerIndex--;
                    if (playerIndex < 0)
                    {
                        playerIndex = manager.Players.Count - 1;
                    }
                }

                Card card = manager.Table.Deck.DrawTopCard();

                manager.GetPlayerAtIndex(playerIndex).GetHand().AddCard(card);
            }
        }

        /// <summary>
        /// Both won-trick piles and leftover hands go back to the deck, so the deck is complete
        /// before the next deal.
        /// </summary>
        public override void ReturnAllCardsToDeck(CardGameManager manager)
        {
            for (int i = 0; i < manager.Players.Count; i++)
            {
                Pile pile = manager.GetPlayerAtIndex(i).GetWonTricksPile();
                Deck deck = manager.Table.Deck;
                deck.AddCardList(pile.GetCards());
                pile.Clear();
                Hand hand = manager.GetPlayerAtIndex(i).GetHand();
                if (hand.NumberOfCards > 0)
                {
                    deck.AddCardList(hand.GetCards());
                    hand.Clear();
                }
            }
        }
    }
}
