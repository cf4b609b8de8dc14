/*
 * Holds the card-play rules for a trick: who leads the first trick, which cards in a hand may be
 * played, who leads next and who plays next, and what happens when a card is played.
 * DeterminePlayableCards works in two passes. It first scans the hand to learn whether the led
 * suit can be followed, whether the trick has restricted cards and whether the hand is a single
 * suit. It then filters each card through those facts and the per-card overrides. CardPlayed moves
 * the card into the play area tied to its player, which the card evaluator later uses to find the
 * trick winner.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public class DefaultPlayLogic : AbstractPlayLogic
    {
        private CardPlayingConfig m_Config;
        /// <summary>
        /// Per-round overrides keyed by card id; only a true entry has any effect.
        /// </summary>
        private Dictionary<string, bool> m_CustomCardPlayability = new Dictionary<string, bool>(13);

        public DefaultPlayLogic(CardPlayingConfig cardPlayingConfig)
        {
            m_Config = cardPlayingConfig;
        }

        public override int DetermineStartingPlayerForFirstTrick(CardGameManager manager)
        {
            CardPlayingConfig.LeadingPlayerChosen leadingPlayerChosen = m_Config.leadingPlayerChosen;

            if (leadingPlayerChosen == CardPlayingConfig.LeadingPlayerChosen.HOLDING_SPECIFIC_CARD)
            {
                // The first player index in seat order that holds this card leads; if nobody holds
                // it, the method falls through to the final return of -1.
                string uniqueId = m_Config.leadingPlayerHoldsCard;

                for (int i = 0; i < manager.Players.Count; i++)
                {
                    Hand hand = manager.GetPlayerAtIndex(i).GetHand();
                    List<Card> cards = hand.GetCards();
                    for (int j = 0; j < cards.Count; j++)
                    {
                        Card card = cards[j];
                        if (card.UniqueID == uniqueId)
                        {
                            return i;
                        }
                    }
                }
            }
            else if (leadingPlayerChosen == CardPlayingConfig.LeadingPlayerChosen.ORDER_OF_PLAY)
            {
                // The next seat after the dealer in the current direction, wrapping at either end.
                int startingPlayerIndex = manager.RoundData.GetDealer().GetIndex();

                if (manager.IsDirectionOfPlayClockwise())
                {
                    startingPlayerIndex++;
                    if (startingPlayerIndex >= manager.Players.Count)
                    {
                        startingPlayerIndex = 0;
                    }
                }
                else
                {
                    startingPlayerIndex--;
                    if (startingPlayerIndex < 0)
                    {
                        startingPlayerIndex = manager.Players.Count - 1;
                    }
                }

                return startingPlayerIndex;
            }

            // Reached when the specific card was not dealt, or when the config names some other
            // rule.
            return -1;
        }

        /// <summary>
        /// One list is reused for every call, so each call clears and refills the list an earlier
        /// call returned.
        /// </summary>
        private List<Card> _playableCards = new List<Card>(13);
        public override List<Card> DeterminePlayableCards(CardGameManager manager, TrickPlayer player)
        {
            _playableCards.Clear();
            // check if player must follow suit
            bool followSuit = false;
            Suit suitToFollow = null;

            // Following suit applies only once a card is on the table and the config asks for it;
            // the led suit is the first card's suit.
            if (manager.Table.PlayArea.NumberOfCards > 0 && m_Config.playersMustFollowSuit)
            {
                followSuit = true;
                suitToFollow = manager.Table.PlayArea.GetCards()[0].Suit;
            }

            List<Card> cardInPlays = manager.Table.PlayArea.GetCards();
            bool checkFollow = false;

            // check if player has chosen suit
            if (followSuit)
            {
                for (int i = 0; i < player.GetHand().NumberOfCards; i++)
                {
                    Card card = player.GetHand().GetCards()[i];
                    if (card.Suit == suitToFollow)
                    {
                        checkFollow = true;
                    }
                }
            }

            RoundData roundData = manager.RoundData;

            // check last round
            bool checkLastRound = false;
            List<string> validCardsForLastRound = null;
            // trickRestrictedCards maps a trick number to card ids that may only be played when
            // nothing else can.
            if (m_Config.trickRestrictedCards.ContainsKey(roundData.trickNumber))
            {
                checkLastRound = true;
                validCardsForLastRound = m_Config.trickRestrictedCards[roundData.trickNumber];
            }

            // check valid card for last round
            bool checkValidCardsForLastRound = false;
            if (checkLastRound)
            {
                for (int i = 0; i < player.GetHand().NumberOfCards; i++)
                {
                    Card card = player.GetHand().GetCards()[i];
                    if (!validCardsForLastRound.Contains(card.UniqueID))
                    {
                        // Set when the hand holds at least one card outside the restricted list.
                        // Example: restricted list holds only id X; for a hand of X and Y, X is
                        // skipped; for a hand of only X, X is let through.
                        checkValidCardsForLastRound = true;
                        break;
                    }
                }
            }

            // True for an empty hand or for one where every card shares a suit; used below to
            // allow leading an unbroken suit when nothing else is held.
            bool allSameSuit = true;
            Suit suitOfHand = null;

            for(int i = 0; i < player.GetHand().NumberOfCards; i++)
            {
                Card card = player.GetHand().GetCards()[i];
                if (i == 0)
                {
                    suitOfHand = card.Suit;
                }
                else
                {
                    if (card.Suit != suitOfHand)
                    {
                        allSameSuit = false;
                        break;
                    }
                }
            }

            // check playable cards
            for (int i = 0; i < player.GetHand().NumberOfCards; i++)
            {
                Card card = player.GetHand().GetCards()[i];

                if (m_CustomCardPlayability.ContainsKey(card.UniqueID) && m_CustomCardPlayability[card.UniqueID])
                {
                    // Added before any of the rules below are applied.
                    _playableCards.Add(card);
                }

                // is lead card of trick, force specific card
                if (cardInPlays.Count == 0 && m_Config.specificLeadingCards.ContainsKey(manager.RoundData.trickNumber))
                {
                    // On the lead of a trick that has a required leading card, every other card is
                    // skipped.
                    if (card.UniqueID != m_Config.specificLeadingCards[manager.RoundData.trickNumber])
                        continue;
                }

                // valid card for last round exist
                if (checkLastRound && checkValidCardsForLastRound && validCardsForLastRound.Contains(card.UniqueID))
                {
                    // Restricted cards are dropped while the hand holds any other card.
                    continue;
                }

                // player must follow suit but playr has card of same suit
                if (followSuit && checkFollow)
                {
                    // With the led suit in hand, only cards of that suit pass; other cards get no
                    // entry here.
                    if (card.Suit == suitToFollow)
                    {
                        _playableCards.Add(card);
                    }
                }
                else
                {
                    // require suit to be "broken" to lead the suit
                    if (manager.Table.PlayArea.NumberOfCards == 0 && !manager.RoundData.HasSuitBeenBroken && !string.IsNullOrEmpty(m_Config.suitThatMustBeBroken))
                    {

                        // Leading a card of the unbroken suit is refused unless the whole hand is
                        // a single suit, which here can only be that suit.
                        if (m_Config.suitThatMustBeBroken == card.Suit.name && !allSameSuit)
                        {
                            continue;
                        }

                        _playableCards.Add(card);
                    }
                    else
                    {
                        _playableCards.Add(card);
                    }
                }
            }

            return _playableCards;
        }

        public override void SetLeadingPlayer(CardGameManager manager, TrickCompleteInformation trickCompleteInfo)
        {
            if (m_Config.winnerOfTrickLeads)
            {
                // The trick winner leads the next trick; otherwise seat 0 always leads.
                manager.leadingPlayerIndex = trickCompleteInfo.winningPlayerIndex;
            }
            else
            {
                manager.leadingPlayerIndex = 0;
            }
        }

        public override TrickPlayer GetNextPlayer(CardGameManager manager, TrickPlayer player)
        {
            List<TrickPlayer> players = manager.Players;
            int index = player.GetIndex();

            // Direction comes from the config here, not from manager.IsDirectionOfPlayClockwise as
            // in the other methods.
            if (m_Config.playIsClockwise)
            {
                index++;
                if (index >= players.Count)
                {
                    index = 0;
                }
            }
            else
            {
                index--;
                if (index < 0)
                {
                    index = players.Count - 1;
                }
            }

            return manager.Players[index];
        }

        public override void CardPlayed(CardGameManager manager, TrickPlayer player, Card card)
        {
            // The first card of the must-break suit that is played while the suit is unbroken is
            // recorded on the round data.
            if (m_Config.suitThatMustBeBroken == card.Suit.name && !manager.RoundData.HasSuitBeenBroken)
            {
                manager.RoundData.cardBeenBroken = card.UniqueID;
            }

            Hand hand = player.GetHand();
            hand.RemoveCard(card);

            // The play area keeps which card player added each card, and DetermineTrickWinner
            // reads this back through GetPlayerForCard.
            manager.Table.PlayArea.AddCard(card, player.cardPlayer);
        }

        public override void SetCustomPlayabilityOfCard(string uniqueId, bool alwaysPlayable)
        {
            // The first value set for an id is kept until ClearCustomPlayabilities is called; a
            // false value never restricts a card.
            if (m_CustomCardPlayability.ContainsKey(uniqueId))
            {
                return;
            }

            m_CustomCardPlayability.Add(uniqueId, alwaysPlayable);
        }

        public override void ClearCustomPlayabilities()
        {
            m_CustomCardPlayability.Clear();
        }
    }
}
