/*
 * Base bidder that keeps the bidding and card-playing configs and picks who bids first: the player
 * next to the dealer in the current direction of play.
 */
using System.Linq;

namespace LanvaTia.TrickBasedCardGame
{
    public abstract class DefaultBidder : AbstractBidder
    {
        protected BiddingConfig m_BiddingConfig;
        protected CardPlayingConfig m_CardPlayingConfig;

        public DefaultBidder(BiddingConfig biddingConfig, CardPlayingConfig cardPlayingConfig)
        {
            m_BiddingConfig = biddingConfig;
            m_CardPlayingConfig = cardPlayingConfig;
        }

        public BiddingConfig.BiddingStyle GetBiddingStyle()
        {
            return m_BiddingConfig.biddingStyle;
        }

        public override int DetermineStartingPlayerForBidding(CardGameManager manager)
        {
            // Example with four players: dealer 3 playing clockwise gives 4, which wraps to 0;
            // dealer 0 playing counterclockwise gives -1, which wraps to 3.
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
    }
}
