/*
 * A read-only reward entry: a reward ID, a probability and a minimum-to-maximum quantity range,
 * with both bounds held as long values.
 */
using UnityEngine;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.RewardSystem.Reward
{
    public interface IReward
    {
        [ManifestReferenceId("GameRewardConfig", "bundles", "bundleId")]
        string RewardId { get; }

        float Probability { get; }

        long MinQuantity { get; }

        long MaxQuantity { get; }
    }
}
