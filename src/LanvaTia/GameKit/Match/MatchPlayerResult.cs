using System.Collections.Generic;

namespace LanvaTia.GameKit.Match
{
    /// <summary>
    /// One player's place in a match (Rank 0 is first; PlayerIndex 0 is the local player). For an
    /// opponent, RewardBundle holds the bounty, won by the local player when HasWinReward.
    /// </summary>
    public class MatchPlayerResult
    {
        public int PlayerIndex;
        public int Rank;
        public string PlayerName;
        public string PlayerMessage;
        public BundleAI AIBundle;
        public bool HasWinReward;
        public List<MatchRewardData> RewardBundle;
    }
}
