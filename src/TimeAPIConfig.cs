/*
 * Time service settings: an active configuration key and a string-to-string configuration map.
 */
using UnityEngine;
using System.Collections.Generic;

using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem.Reward;

[Manifest]
[DontSave]
public class TimeAPIConfig : IGlobalData
{
    public string activeConfigurationKey;
    public Dictionary<string, string> configuaration;
}
