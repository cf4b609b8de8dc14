/*
 * Rate-me prompt settings: last game placements, total games and sessions counts, and a store URL.
 */
using System.Collections.Generic;

using LanvaTia.App.Core.Data;

[Manifest]
[DontSave]
public class RateMeConfig : IGlobalData
{
    public List<int> lastGamePlace;
    public int totalGamePlayed;
    public int totalSession;
    public string storeUrl;
}
