/*
 * Safeguard settings: an on/off switch, the losing placements and a loss limit, a simple reward,
 * an opponent character reference and a localized text key.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

[Manifest]
[DontSave]
public class SafeguardConfig : IGlobalData
{
    public bool enable;
    public List<int> lostGamePlaces = new System.Collections.Generic.List<int>();
    public int limitLostTimes;
    public LanvaTia.GameKit.RewardSystem.Reward.SimpleReward reward;

    [ManifestReferenceId(false, "OpponentCharacterSet", "opponentCharacters", "id")]
    public string character;
    [ManifestLocalizeGroup]
    public string localizeGroup;
    [ManifestLocalize(nameof(localizeGroup))]
    public string localizeKey;
}
