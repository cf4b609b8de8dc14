/*
 * Decides which player wins the trick in the play area by giving each card a strength and a trump
 * flag. These come from a per-round custom override, or else from the config's rank values and
 * trump rules. A trump beats any non-trump, and an off-suit non-trump can never win. Among the
 * rest the higher strength wins, and on a tie the earlier card keeps the trick.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public class DefaultCardEvaluator : AbstractCardEvaluator
    {
        private CardEvaluatorConfig m_Config;
        /// <summary>
        /// Overrides keyed by card id; while an entry is present it replaces the config-based value
        /// completely.
        /// </summary>
        private Dictionary<string, CardStrength> m_CustomCardStrengths = new Dictionary<string, CardStrength>(13);

        public DefaultCardEvaluator(CardEvaluatorConfig config)
        {
            m_Config = config;
        }

        public override int DetermineTrickWinner(CardGameManager manager)
        {
            List<Card> cards = manager.Table.PlayArea.GetCards();
            // The first card in the play area sets the lead suit, so the area must not be empty:
            // indexing an empty list throws.
            Suit leadSuit = cards[0].Suit;
            int winningPlayerIndex = -1;
            CardStrength winningCardStrength = new CardStrength(-1, false);

            for (int i = 0; i < cards.Count; i++)
            {
                CardStrength cardStrength = DetermineCardValue(cards[i], manager);

                // Once a trump is winning, non-trump cards are skipped. Example: lead hearts 10
                // (strength 10), then spades ace off-suit and not trump (-1), then a trump 2: the
                // trump wins despite its lower rank, and a later heart king is skipped.
                if (winningCardStrength.isTrump && !cardStrength.isTrump)
                {
                    continue;
                }

                bool suitFollowed = true;

                if (cards[i].Suit != leadSuit)
                {
                    suitFollowed = false;
                }

                if (!suitFollowed && !cardStrength.isTrump)
                {
                    // CardStrength is a struct, so this changes only the local copy, never an
                    // entry in m_CustomCardStrengths.
                    cardStrength.strength = -1;
                }

                // Strict greater-than keeps the earlier card on equal strengths. The winning card
                // is mapped back to its trick player through the play area.
                if (cardStrength.strength > winningCardStrength.strength || (!winningCardStrength.isTrump && cardStrength.isTrump))
                {
                    winningCardStrength = cardStrength;
                    winningPlayerIndex = manager.GetTrickPlayerForCardPlayer(manager.Table.PlayArea.GetPlayerForCard(cards[i])).GetIndex();
                }
            }

            // Stays -1 if no card rose above the starting strength of -1.
            return winningPlayerIndex;
        }

        private CardStrength DetermineCardValue(Card card, CardGameManager manager)
        {
            CardStrength cardStrength = new CardStrength(-1, false);

            if (m_CustomCardStrengths.ContainsKey(card.UniqueID))
            {
                return m_CustomCardStrengths[card.UniqueID];
            }

            int rank = m_Config.rankValues[card.Rank];

            if (m_Config.allowTrump)
            {
                Suit trumpSuit = manager.RoundData.TrumpSuit;

                if (trumpSuit != null && card.Suit == trumpSuit)
                {
                    cardStrength.isTrump = true;
                }

                // A per-trump-suit table can give a card a new rank and make it trump even when
                // its suit is not the trump suit.
                if (trumpSuit != null && m_Config.trumpBasedValueChanges != null && m_Config.trumpBasedValueChanges.ContainsKey(manager.RoundData.TrumpSuit.name) && m_Config.trumpBasedValueChanges[manager.RoundData.TrumpSuit.name].ContainsKey(card.UniqueID))
                {
                    rank = m_Config.trumpBasedValueChanges[manager.RoundData.TrumpSuit.name][card.UniqueID];
                    cardStrength.isTrump = true;
                }
            }

            cardStrength.strength = rank;

            return cardStrength;
        }

        public override void SetCustomCardStrength(string uniqueId, int newRank, bool isTrump)
        {
            // The first strength set for an id stays until ClearCustomCardStrengths is called.
            if (m_CustomCardStrengths.ContainsKey(uniqueId))
            {
                return;
            }
            
            m_CustomCardStrengths.Add(uniqueId, new CardStrength(newRank, isTrump));
        }

        public override void ClearCustomCardStrengths()
        {
            m_CustomCardStrengths.Clear();
        }

        public struct CardStrength
        {
            public int strength;
            public bool isTrump;

            public CardStrength (int str, bool trump)
            {
                strength = str;
                isTrump = trump;
            }
        }
    }
}
