/*
 * Starts a new round. The old RoundData is archived into PreviousRounds, a fresh one replaces it,
 * and RoundScore gets a new slot per team. It then picks the dealer, sets the starting bidder when
 * bidding is on, fixes trump from the config and resets every team's score. The old dealer must be
 * read before RoundData is replaced, because the rotation below depends on it.
 */
using System;
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class ResetRoundData : CardGameOperation
    {
        private AbstractBidder m_Bidder;

        private GameTypeConfig m_GameTypeConfig;

        public ResetRoundData(AbstractBidder bidder, GameTypeConfig gameType)
        {
            this.m_Bidder = bidder;
            this.m_GameTypeConfig = gameType;
        }

        public override void Handle(CardGameManager manager)
        {
            // determine initial dealer
            int dealer = -1;
            if (manager.RoundData != null) {
                if (manager.RoundData.GetDealer () != null) {
                    dealer = manager.RoundData.GetDealer ().GetIndex ();
                }
            }
            if (manager.RoundData != null) {
                manager.PreviousRounds.Add (manager.RoundData);
            }
            // create new round data
            manager.RoundData = new RoundData ();
            // create round score
            manager.RoundScore.SetupRound (manager);
            // determine dealer
            if (manager.RoundNumber == 1) {
                // Round one draws a random seat; the integer Range excludes its upper bound, so
                // any index from 0 to Count-1 can come up.
                manager.RoundData.SetDealer (manager.GetPlayerAtIndex (UnityEngine.Random.Range (0, manager.Players.Count)));
            } else {
                // The dealer moves one seat in the direction of play and wraps around. With 4
                // players, clockwise 3 becomes 0 and counter-clockwise 0 becomes 3. When there was
                // no earlier dealer (-1), clockwise gives 0 and counter-clockwise wraps to 3.
                int nextDealer = dealer;
                if (manager.IsDirectionOfPlayClockwise ()) {
                    nextDealer++;
                    if (nextDealer >= manager.Players.Count) {
                        nextDealer = 0;
                    }
                } else {
                    nextDealer--;
                    if (nextDealer < 0) {
                        nextDealer = manager.Players.Count - 1;
                    }
                }
                manager.RoundData.SetDealer (manager.GetPlayerAtIndex (nextDealer));
            }
            // determine starting bidder
            if (this.m_GameTypeConfig.biddingConfig.biddingEnabled && this.m_Bidder != null) {
                manager.activePlayerIndex = m_Bidder.DetermineStartingPlayerForBidding (manager);
            }
            // establish trump now
            if (this.m_GameTypeConfig.cardEvaluator.allowTrump) {
                List<Suit> suits = manager.GetSuits ();
                for (int i = 0; i < suits.Count; ++i) {
                    Suit suit = suits [i];
                    // The last suit whose name matches defaultTrumpSuit is used; when none
                    // matches, TrumpSuit stays unset on the new round.
                    if (suit.name == this.m_GameTypeConfig.cardEvaluator.defaultTrumpSuit) {
                        manager.RoundData.TrumpSuit = suit;
                    }
                }
            }
            for (int i = 0; i < manager.Players.Count; ++i) {
                TrickPlayer player = manager.Players [i];
                // Partners share a Team, so a shared team is reset once for each of its members.
                player.Team.ResetScore ();
            }

            this.Complete ();
        }
    }
}
