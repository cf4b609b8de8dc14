/*
 * Collects the cards every player passes and then moves them all at once. Handle subscribes to
 * each player's onCardsPassed and asks for the passer's card count. The shared callback buffers
 * each player's first answer. Once every player has answered, all passed cards come out of their
 * owners' hands, and then each set goes to the receiver the passer picks. In a simulation, cards
 * are only collected and never moved. A KEEP passing style completes at once without asking
 * anyone.
 */
using System;
using System.Collections.Generic;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class HandlePassing : CardGameOperation
    {
        private CardGameManager m_Manager;

        /// <summary>
        /// Holds the passed cards per player until everyone has answered. It is emptied at the
        /// start of Handle and after distribution, so no round's leftovers reach the next.
        /// </summary>
        private Dictionary<TrickPlayer, List<Card>> m_CardsBeingPassed = new Dictionary<TrickPlayer, List<Card>> (4);

        private AbstractCardPasser m_CardPasser;

        public HandlePassing(AbstractCardPasser cardPasser)
        {
            this.m_CardPasser = cardPasser;
        }

        public override void Handle(CardGameManager manager)
        {
            // Stored because the callback receives only the player, yet needs the player count and
            // the passer's target lookup.
            this.m_Manager = manager;

            m_CardsBeingPassed.Clear ();

            if (this.m_CardPasser.GetCurrentPassingStyle (manager) == CardPassingConfig.CardPassingStyle.KEEP) {
                this.Complete ();
                return;
            }

            for (int i = 0; i < manager.Players.Count; ++i) {
                manager.GetPlayerAtIndex (i).onCardsPassed += this.PlayerPassedCards;
                manager.GetPlayerAtIndex (i).RequestPassedCards (this.m_CardPasser.GetNumberOfCardsToPass ());
            }
        }

        private void PlayerPassedCards(TrickPlayer player, List<Card> cards)
        {
            // Unsubscribing first means each player is heard at most once. A repeat answer that
            // still arrives is dropped by the key check below.
            player.onCardsPassed -= this.PlayerPassedCards;

            if (this.m_CardsBeingPassed.ContainsKey(player)) {
                return;
            }

            this.m_CardsBeingPassed.Add (player, cards);

            if (this.m_CardsBeingPassed.Count == this.m_Manager.Players.Count) {
                if (!this.m_Manager.IsSimulation) {
                    // Every hand gives up its cards before any hand receives, so each removal runs
                    // on the hand the player chose from.
                    foreach (KeyValuePair<TrickPlayer, List<Card>> entry in this.m_CardsBeingPassed) {
                        for (int i = 0; i < entry.Value.Count; ++i) {
                            entry.Key.GetHand ().RemoveCard (entry.Value [i]);
                        }
                    }

                    foreach (KeyValuePair<TrickPlayer, List<Card>> entry in this.m_CardsBeingPassed) {
                        TrickPlayer playerToReceivePassedCards = this.m_CardPasser.GetPlayerReceivingPassedCardsFromPlayer (this.m_Manager, entry.Key);
                        for (int i = 0; i < entry.Value.Count; ++i) {
                            playerToReceivePassedCards.GetHand ().AddCard (entry.Value [i]);
                        }
                    }
                }

                // Cleared before Complete so a later Handle starts with an empty buffer.
                this.m_CardsBeingPassed.Clear ();

                this.Complete ();
            }
        }
    }
}
