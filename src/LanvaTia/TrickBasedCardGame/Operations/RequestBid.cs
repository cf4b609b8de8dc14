/*
 * Asks the active player for a bid from the bidder's viable choices and waits for onBidSet. A
 * reply from the active player is stored in RoundData.playersBids, where it replaces any earlier
 * bid of that player. The bid counter then rises and the operation completes.
 */
using System;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class RequestBid : CardGameOperation
    {
        private CardGameManager m_Manager;

        private AbstractBidder m_Bidder;

        public RequestBid(AbstractBidder bidder)
        {
            this.m_Bidder = bidder;
        }

        public override void Handle(CardGameManager manager)
        {
            this.m_Manager = manager;

            manager.GetPlayerAtIndex (manager.activePlayerIndex).onBidSet += this.PlayerSetBid;
            this.m_Manager.GetPlayerAtIndex (this.m_Manager.activePlayerIndex).RequestBid (this.m_Bidder.GetViableBids (manager));
        }

        private void PlayerSetBid(TrickPlayer player, Bid bid)
        {
            player.onBidSet -= this.PlayerSetBid;

            // A reply from anyone but the player at activePlayerIndex is dropped without
            // completing.
            if (this.m_Manager.Players.IndexOf (player) != this.m_Manager.activePlayerIndex) {
                return;
            }

            // handle bid result
            if (!this.m_Manager.RoundData.playersBids.ContainsKey(player)) {
                this.m_Manager.RoundData.playersBids.Add (player, bid);
            } else {
                this.m_Manager.RoundData.playersBids [player] = bid;
            }
            // Counts every bid reply, replacements included. TopCardSwap compares this count with
            // the player count.
            this.m_Manager.RoundData.numberOfTimesAPlayerHasBid++;

            this.Complete ();
        }
    }
}
