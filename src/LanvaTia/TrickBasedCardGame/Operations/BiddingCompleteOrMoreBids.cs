/*
 * Chooses the next game state after a bid. While the bidder needs more bids, it returns the
 * more-bids state. Otherwise it first lets the bidder finish bidding and then returns the
 * bidding-complete state.
 */
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame.Operations
{
	public class BiddingCompleteOrMoreBids : NextState
	{
		private CardGameState m_BiddingComplete;
		private CardGameState m_MoreBids;
		private AbstractBidder m_Bidder;

		public BiddingCompleteOrMoreBids (CardGameState biddingComplete, CardGameState moreBids, AbstractBidder bidder)
		{
			m_BiddingComplete = biddingComplete;
			m_MoreBids = moreBids;
			m_Bidder = bidder;
		}

		public override CardGameState GetNextState (CardGameManager manager)
		{
			if (!m_Bidder.NeedMoreBids (manager))
			{
				// This side effect runs on every call that finds bidding done, before the state is
				// returned.
				m_Bidder.HandleBiddingComplete (manager);
				return m_BiddingComplete;
			}

			return m_MoreBids;
		}
	}
}
