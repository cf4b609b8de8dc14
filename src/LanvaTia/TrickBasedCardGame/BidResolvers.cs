/*
 * Provides two bidding strategies built on DefaultBidder, each answering whether bidding
 * continues, which bids are offered and how the round is set up once bidding ends. FreeBidBidder
 * takes one bid per player, offers nil and trick-count bids, and clears team roles at the end.
 * OrderUpBidder offers pass and suit bids around the deck's top card, keeps bidding open while
 * every recorded bid is a pass, and lets the first non-pass bid set trump and team roles.
 */
using System;
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame
{
    public class FreeBidBidder : DefaultBidder
    {
        public FreeBidBidder(BiddingConfig biddingConfig, CardPlayingConfig cardPlayingConfig) : base(biddingConfig, cardPlayingConfig)
        {
        }

        /// <summary>
        /// Bidding closes once the recorded bids reach the player count; with 4 players and 4 bids
        /// this returns false.
        /// </summary>
        public override bool NeedMoreBids(CardGameManager manager)
        {
            if (manager.RoundData.playersBids.Count >= manager.Players.Count)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Offers blind nil, then nil, when the config allows them, followed by trick bids from 1
        /// up to one less than the hand size: a 13-card hand gives 1 through 12.
        /// </summary>
        public override List<Bid> GetViableBids(CardGameManager manager)
        {
            List<Bid> retVal = new List<Bid>();
            if (m_BiddingConfig.blindNilBidAllowed)
            {
                retVal.Add(Bid.BlindNilBid());
            }

            if (m_BiddingConfig.nilBidAllowed)
            {
                retVal.Add(Bid.NilBid());
            }
            
            for (int i = 1; i < m_CardPlayingConfig.numberOfCardsInHand; i++)
            {
                retVal.Add(Bid.TricksBid(i));
            }
            return retVal;
        }

        /// <summary>
        /// Sets every team back to NONE, so no team is marked as maker or defender.
        /// </summary>
        public override void HandleBiddingComplete(CardGameManager manager)
        {
            //Reset team status
            for (int i = 0; i < manager.Teams.Count; i++)
            {
                Team t = manager.Teams[i];
                t.teamType = Team.TeamType.NONE;
            }
        }
    }

    public class OrderUpBidder : DefaultBidder
    {

        public OrderUpBidder(BiddingConfig biddingConfig, CardPlayingConfig cardPlayingConfig) : base(biddingConfig, cardPlayingConfig)
        {
        }

        /// <summary>
        /// Bidding stays open while no bids exist or all recorded bids are passes; the first
        /// non-pass bid closes it.
        /// </summary>
        public override bool NeedMoreBids(CardGameManager manager)
        {
            //loop through players to see if any have not passed
            if (manager.RoundData.playersBids.Count == 0)
            {
                //We have not started yet
                return true;
            }
            foreach (KeyValuePair<TrickPlayer, Bid> kvp in manager.RoundData.playersBids)
            {
                if (kvp.Value.pass)
                {
                    continue;
                }
                else
                {
                    return false;
                }
            }
            //Everyone passed at some point
            return true;
        }

        public override List<Bid> GetViableBids(CardGameManager manager)
        {
            List<Bid> retVal = new List<Bid>();
            // Passing is offered in both the first and the second round.
            retVal.Add(Bid.PassBid());

            //Add suit bids
            CardEngine.Card topCard = manager.Table.Deck.GetTopCard();
            List<CardEngine.Suit> validSuits = manager.GetSuits();

            bool isSecondRun = false;
            // The second round starts once the bid count reaches the player count, e.g. after 4
            // passes with 4 players.
            isSecondRun = manager.RoundData.playersBids.Count >= manager.Players.Count;

            // In the first round only the top card's suit is kept; in the second round that suit
            // is skipped and every other suit is kept. Each kept suit yields both a normal bid and
            // a lone bid.
            foreach (CardEngine.Suit s in validSuits)
            {
                if (!isSecondRun && topCard.Suit != s)
                {
                    continue;
                }

                if (isSecondRun && topCard.Suit == s)
                {
                    continue;
                }
                retVal.Add(Bid.SuitBid(s));
                retVal.Add(Bid.SuitLoneBid(s));
            }

            return retVal;
        }

        public override void HandleBiddingComplete(CardGameManager manager)
        {
            Bid validBid = null;
            TrickPlayer validPlayer = null;
            // The first non-pass bid in enumeration order sets trump and team roles, and the break
            // skips any later bids. If every bid is a pass, nothing changes.
            foreach (KeyValuePair<TrickPlayer, Bid> kvp in manager.RoundData.playersBids)
            {
                if (kvp.Value.pass)
                {
                    continue;
                }
                else
                {
                    validBid = kvp.Value;
                    validPlayer = kvp.Key;
                    manager.RoundData.TrumpSuit = validBid.suit;
                    bool isAlone = false;
                    if (validBid.alone)
                    {
                        isAlone = true;
                        // In a lone bid the bidder's partner is made inactive for the round.
                        TrickPlayer partner = validPlayer.Team.GetPartnerForPlayer(validPlayer);
                        partner.Active = false;
                    }

                    if (isAlone)
                    {
                        validPlayer.Team.teamType = Team.TeamType.ALONE_MAKER;
                    }
                    else
                    {
                        validPlayer.Team.teamType = Team.TeamType.MAKER;
                    }

                    // Every team other than the maker's becomes a defender.
                    foreach (Team t in manager.Teams)
                    {
                        if (t == validPlayer.Team)
                        {
                            continue;
                        }
                        t.teamType = Team.TeamType.DEFENDER;
                    }
                    break;
                }
            }
        }
    }
}
