using System.Collections.Generic;

namespace LanvaTia.GameKit.Match
{
    /// <summary>
    /// Result of a finished match: one entry per player (the local player first) and the local
    /// player's rank, grand-prize and addition rewards.
    /// </summary>
    public class MatchResultData
    {
        public List<MatchPlayerResult> PlayerResult = new List<MatchPlayerResult>();
        public List<MatchRewardData> RewardBundles = new List<MatchRewardData>();
    }
}
