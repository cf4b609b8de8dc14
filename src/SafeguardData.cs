/*
 * Per-profile counters of matches played and consecutive losses.
 */
using LanvaTia.App.Core.Data;

public class SafeguardData : IProfileData
{
	public int playedMatchNumber;
	public int consecutiveLostTimes;

}
