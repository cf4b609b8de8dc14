/*
 * Manifest-loaded global configs marked DontSave: ReshuffleData drives the reshuffle offer and
 * ReviveConfig the revive offer.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

[Manifest, DontSave]
public class ReshuffleData : IGlobalData
{
    public int Cost;

    public float Time;

    /// <summary>
    /// Must name an itemId from VirtualGoodsConfig's virtualGoods; it selects the currency icon.
    /// </summary>
    [ManifestReferenceId(new string[] { "VirtualGoodsConfig", "virtualGoods", "itemId" })]
    public string RewardType;

    public int TimesShuffle;

    public bool IsShowButtonClose;

    public bool IsDisable;
}

[Manifest, DontSave]
public class ReviveConfig : IGlobalData
{
    public int cost;

    /// <summary>
    /// Also an itemId from VirtualGoodsConfig, used as the revive currency.
    /// </summary>
    [ManifestReferenceId(new string[] { "VirtualGoodsConfig", "virtualGoods", "itemId" })]
    public string currency;

    public List<int> ranks;

    public float time;

    public bool isAllowClose;

    public bool isDisable;

    public int minScoreThreshold;

    public int maxScoreThreshold;

    public int number = -1;
}
