using System.Collections.Generic;
using LanvaTia.CardEngine;
using UnityEngine;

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
#if UNITY_EDITOR || ENABLE_LOGGER
            cardsDealt = DealCheatTemplate(manager);
#endif
            int playerIndex = manager.RoundData.GetDealer().GetIndex();

            while (!manager.Table.Deck.isEmpty && cardsDealt < numberOfCardsToReturn)
            {
                // The index moves before each draw, so the dealer gets the last card of each lap.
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

                // A hand that a cheat template has filled takes no more cards.
                if (manager.GetPlayerAtIndex(playerIndex).GetHand().NumberOfCards >= m_Config.numberOfCardsInHand)
                {
                    continue;
                }

                cardsDealt++;
                Card card = manager.Table.Deck.DrawTopCard();

                manager.GetPlayerAtIndex(playerIndex).GetHand().AddCard(card);
            }
        }

#if UNITY_EDITOR || ENABLE_LOGGER
        /// <summary>
        /// The deal card console command's template (CHEAT_DEALER_TEMPLATE_ID) is taken by one deal
        /// only: each player it lists gets its cards from the deck. Returns the number of cards given.
        /// </summary>
        private int DealCheatTemplate(CardGameManager manager)
        {
            int cardsDealt = 0;
            if (!PlayerPrefs.HasKey("CHEAT_DEALER_TEMPLATE_ID"))
            {
                return 0;
            }

            string templateId = PlayerPrefs.GetString("CHEAT_DEALER_TEMPLATE_ID");
            PlayerPrefs.DeleteKey("CHEAT_DEALER_TEMPLATE_ID");
            PlayerPrefs.Save();
            List<CardDealerTemplate> templates;
            if (manager.GetCardDealerTemlates() == null || !manager.GetCardDealerTemlates().TryGetValue(templateId, out templates))
            {
                return 0;
            }

            foreach (CardDealerTemplate template in templates)
            {
                foreach (string cardId in template.cardIds)
                {
                    manager.GetPlayerAtIndex(template.playerIndex).GetHand().AddCard(manager.Table.Deck.DrawCard(cardId));
                    cardsDealt++;
                }
            }

            return cardsDealt;
        }
#endif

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
