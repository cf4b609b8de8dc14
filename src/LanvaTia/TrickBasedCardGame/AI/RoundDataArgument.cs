/*
 * Holds a copy of a round's state with every player reference replaced by that player's index, so
 * it can be read from one game and written into another. Copy pulls the broken-card marker, trick
 * number, dealer, trump suit, bid count, bids, won-trick counts and per-trick card history from a
 * RoundData. Fill clears the matching collections on a destination RoundData and maps each index
 * back to a player through the destination game. Fill only reproduces a round after Copy has run.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.AI
{
    public class RoundDataArgument
    {
        // We'll convert the references over to indexes so that we can use it between the simulated game and the regular game.
        // Copy is initiated by the source and fill is called by the destination.
        public string cardBeenBroken = string.Empty;
        /// <summary>
        /// Bids keyed by player index rather than by player.
        /// </summary>
        public Dictionary<int, Bid> playersBids = new Dictionary<int, Bid>();
        public int trickNumber = 1;
        /// <summary>
        /// Tricks won so far, keyed by player index.
        /// </summary>
        public Dictionary<int, int> numberOfWonTricks = new Dictionary<int, int>();
        /// <summary>
        /// One dictionary per trick, mapping a player index to the card that player put into that
        /// trick; list order follows the source's trick order.
        /// </summary>
        private List<Dictionary<int, Card>> m_TrickHistory = new List<Dictionary<int, Card>>();
        /// <summary>
        /// Dealer kept as an index and turned back into a player by GetPlayerAtIndex in Fill.
        /// </summary>
        private int m_Dealer;
        private Suit m_TrumpSuit;
        public int numberOfTimesAPlayerHasBid;

        public void Copy(RoundData src)
        {
            this.cardBeenBroken = src.cardBeenBroken;
            this.trickNumber = src.trickNumber;
            // Collections are cleared before refilling so a reused instance drops the earlier
            // round's entries; a leftover key would make the Add calls below throw.
            this.numberOfWonTricks.Clear();
            this.playersBids.Clear();
            this.m_TrickHistory.Clear();
            this.m_Dealer = src.GetDealer().GetIndex();
            this.m_TrumpSuit = src.TrumpSuit;
            this.numberOfTimesAPlayerHasBid = src.numberOfTimesAPlayerHasBid;
            foreach (var bid in src.playersBids)
            {
                this.playersBids.Add(bid.Key.GetIndex(), bid.Value);
            }
            foreach (var trick in src.numberOfWonTricks)
            {
                this.numberOfWonTricks.Add(trick.Key.GetIndex(), trick.Value);
            }
            for (int i = 0; i < src.TrickHistory.Count; i++)
            {
                // A fresh dictionary is appended for each trick before it is filled, keeping
                // m_TrickHistory[i] aligned with src.TrickHistory[i].
                this.m_TrickHistory.Add(new Dictionary<int, Card>());
                foreach (var history in src.TrickHistory[i])
                {
                    this.m_TrickHistory[i].Add(history.Key.GetIndex(), history.Value);
                }
            }
        }

        public void Fill(RoundData destPile, CardGameManager destGame)
        {
            destPile.cardBeenBroken = this.cardBeenBroken;
            destPile.trickNumber = this.trickNumber;
            destPile.numberOfWonTricks.Clear();
            destPile.playersBids.Clear();
            destPile.TrickHistory.Clear();
            // The stored dealer index selects the player at the same position in destGame.
            destPile.SetDealer(destGame.GetPlayerAtIndex(this.m_Dealer));
            destPile.TrumpSuit = this.m_TrumpSuit;
            destPile.numberOfTimesAPlayerHasBid = this.numberOfTimesAPlayerHasBid;
            foreach (var bid in this.playersBids)
            {
                destPile.playersBids.Add(destGame.GetPlayerAtIndex(bid.Key), bid.Value);
            }
            foreach (var trick in this.numberOfWonTricks)
            {
                destPile.numberOfWonTricks.Add(destGame.GetPlayerAtIndex(trick.Key), trick.Value);
            }
            for (int i = 0; i < this.m_TrickHistory.Count; i++)
            {
                destPile.TrickHistory.Add(new Dictionary<TrickPlayer, Card>());
                foreach (var history in this.m_TrickHistory[i])
                {
                    destPile.TrickHistory[i].Add(destGame.GetPlayerAtIndex(history.Key), history.Value);
                }
            }
        }
    }
}
