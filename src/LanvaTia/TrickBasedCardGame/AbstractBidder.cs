/*
 * Defines the bidding rules a game plugs in: who bids first, whether bidding goes on, what happens
 * when it ends, and which bids are allowed.
 */
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame
{
    public abstract class AbstractBidder
    {
        public abstract int DetermineStartingPlayerForBidding(CardGameManager manager);
        public abstract bool NeedMoreBids(CardGameManager manager);
        public abstract void HandleBiddingComplete(CardGameManager manager);
        public abstract List<Bid> GetViableBids(CardGameManager manager);
    }
}
