namespace LanvaTia.GameKit.Match
{
    /// <summary>
    /// One reward of a match: the item (RewardType, or "Chest"), its quantity and the bundle it
    /// comes from. PlayerMoneyOld/New are the balances before and after it was granted; both are
    /// the same for a reward not won.
    /// </summary>
    public class MatchRewardData
    {
        public bool HasWinReward;
        public string RewardType;
        public long RewardQuantity;
        public string RewardMessage;
        public float PlayerMoneyOld;
        public float PlayerMoneyNew;
        public string RewardBundleID;
        public bool IsChest;
    }
}
