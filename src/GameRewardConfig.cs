using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem.Reward;

/// <summary>
/// Manifest section: every reward bundle, loaded into RewardManager's collector.
/// </summary>
[Manifest]
[DontSave]
public class GameRewardConfig : IGlobalData
{
    public List<RewardBundle> bundles = new List<RewardBundle>();
}
