/*
 * Settles one team's score for a finished round from its bids and the tricks its players took. It
 * first totals tricks won by members who have a bid entry. Then each member's nil or blind-nil bid
 * is settled on its own, and their combined trick bid is added up. Overtricks become bags, which
 * can cost penalties. Last, the team is paid or charged for the combined bid. scoresForBid maps a
 * bid size to its score, with key 0 for nil and key -1 for blind nil, and every change goes
 * through Team.AddScore as TRICK_WON.
 */
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame
{
    /// <summary>
    /// Scoring rules that pay or charge a team according to what its players bid against what they
    /// won.
    /// </summary>
    public class BiddingBasedScoreHandler : ScoreHandler
    {
        private ScoringConfig m_Config;

        public BiddingBasedScoreHandler(ScoringConfig config)
        {
            this.m_Config = config;
        }

        public override void CalculateScore(Team team, CardGameManager manager)
        {
            List<TrickPlayer> teamPlayers = team.GetPlayers ();
            // Only players with an entry in playersBids count toward this total, so a member who
            // never bid adds nothing here.
            int numberOfTricksWon = 0;
            for (int i = 0; i < team.GetPlayers().Count; ++i) {
                TrickPlayer player = team.GetPlayers () [i];
                if (manager.RoundData.playersBids.ContainsKey (player)) {
                    numberOfTricksWon += manager.RoundData.GetNumberOfWonTricks (player);
                }
            }

            int numberOfTricksBidded = 0;
            bool biddedForTricks = false;
            int trickWonOverNills = 0;
            for (int i = 0; i < team.GetPlayers().Count; ++i) {
                TrickPlayer player = team.GetPlayers () [i];
                Bid bid = manager.RoundData.GetBidForPlayer(player);
                if (bid != null) {
                    if (bid.tricks) {
                        numberOfTricksBidded += bid.numberOfTricks;
                        biddedForTricks = true;
                    }
                    // Nil is settled only when the config has a score under key 0; otherwise nil
                    // bids pass without score. A bid flagged both nil and blind nil takes this
                    // branch.
                    if (bid.nil && this.m_Config.scoresForBid != null && this.m_Config.scoresForBid.ContainsKey (0)) {
                        if (manager.RoundData.GetNumberOfWonTricks (player) == 0) {
                            team.AddScore (this.m_Config.scoresForBid [0], Team.ScoreType.TRICK_WON);
                        } else {
                            team.AddScore (-this.m_Config.scoresForBid [0], Team.ScoreType.TRICK_WON);
                            // Tricks taken by a failed nil bidder are kept aside so they do not
                            // help the partners make their bid further down.
                            trickWonOverNills += manager.RoundData.GetNumberOfWonTricks (player);
                        }
                    } else if (bid.blindNil && this.m_Config.scoresForBid != null && this.m_Config.scoresForBid.ContainsKey (-1)) {
                        if (manager.RoundData.GetNumberOfWonTricks (player) == 0) {
                            team.AddScore (this.m_Config.scoresForBid [-1], Team.ScoreType.TRICK_WON);
                        } else {
                            team.AddScore (-this.m_Config.scoresForBid [-1], Team.ScoreType.TRICK_WON);
                            trickWonOverNills += manager.RoundData.GetNumberOfWonTricks (player);
                        }
                    }
                }
            }
            // Bags compare every counted trick, nil bidders' included, against the trick bid.
            // Example: the team bid 4 and won 6, so 2 bags are added.
            if (numberOfTricksWon > numberOfTricksBidded && 
                this.m_Config.bagsConfig != null &&
                this.m_Config.bagsConfig.bagsEnabled) {
                int bags = team.Bags;
                bags += numberOfTricksWon - numberOfTricksBidded;
                // Each full set of bagAmountForPenalty bags is paid off with one penalty, and the
                // remainder carries over. The loop needs bagAmountForPenalty above zero to end.
                // Example: 9 stored plus 2 new is 11; with a limit of 10, one penalty is applied
                // and 1 bag remains.
                while (bags >= this.m_Config.bagsConfig.bagAmountForPenalty) {
                    bags -= this.m_Config.bagsConfig.bagAmountForPenalty;
                    team.AddScore (this.m_Config.bagsConfig.scoreChangeForPenalty, Team.ScoreType.TRICK_WON);
                }
                team.Bags = bags;
            }
            if (biddedForTricks) {
                // Example: bids of 4 and nil, where the nil player took 2 and the partner took 3.
                // Tricks won is 5, deltaTrickWon is 3, and the bid of 4 is missed.
                int deltaTrickWon = numberOfTricksWon - trickWonOverNills;
                bool reachBidTarget = deltaTrickWon >= numberOfTricksBidded;
                // The contract scores only when scoresForBid holds an entry for the exact combined
                // bid; with no entry, neither reward nor penalty is applied.
                if (this.m_Config.scoresForBid != null && this.m_Config.scoresForBid.ContainsKey (numberOfTricksBidded)) {
                    if (reachBidTarget) {
                        team.AddScore (this.m_Config.scoresForBid [numberOfTricksBidded], Team.ScoreType.TRICK_WON);

                        if (deltaTrickWon > numberOfTricksBidded) {
                            // Example: bid 4, deltaTrickWon 6, scorePerOverbidTrick 1 gives +2 on
                            // top of the bid score.
                            int overBidScore = this.m_Config.scorePerOverbidTrick * (deltaTrickWon - numberOfTricksBidded);
                            team.AddScore (overBidScore, Team.ScoreType.TRICK_WON);
                        }
                    } else {
                        team.AddScore (-this.m_Config.scoresForBid [numberOfTricksBidded], Team.ScoreType.TRICK_WON);
                    }
                }
            }
        }
    }
}
