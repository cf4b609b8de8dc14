/*
 * Describes one tier of a reward bundle: its candidate rewards, the chance that the tier fires,
 * how many rewards it gives and whether one reward may be given twice.
 */
using System.Collections.Generic;
using TinyJSON;

namespace LanvaTia.GameKit.RewardSystem.Reward
{
    public class RewardTier
    {
        [Include] bool allowDuplicatedReward;
        [Include] List<Reward> rewards = new List<Reward>();
        /// <summary>
        /// By default a tier always fires and gives one reward. Only Rewards has a setter, so the
        /// other values come from deserialized data.
        /// </summary>
        [Include] float rewardChance = 1.0f;
        [Include] int rewardCount = 1;

        public RewardTier()
        {
        }

        public List<Reward> Rewards {
            get { return rewards; } 
            set { rewards = value; }
        }

        public float RewardChance {
            get { return rewardChance; } 
        }

        public int RewardCount {
            get { return rewardCount; } 
        }

        public bool AllowDuplicatedReward {
            get { return allowDuplicatedReward; } 
        }

        public override string ToString()
        {
            return string.Format("[RewardTier: RewardChance={0}, RewardCount={1}]", RewardChance, RewardCount);
        }
    }
}
