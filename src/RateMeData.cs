/*
 * Per-profile rate-me prompt record. Reset stamps the current app version, marks the place as -1
 * and clears counters and state.
 */
using UnityEngine;
using LanvaTia.App.Core.Data;

public class RateMeData : IProfileData
{
	public enum State
	{
		NotRateYet,
		HasRated,
		UserCancel
	}

	public State state;
	public string lastGameVersion;
	public int lastGamePlace;

	public int totalGamePlayed;

	public int totalSession;

	public void Reset()
	{
		lastGameVersion = Application.version;
        lastGamePlace = -1;
		totalGamePlayed = 0;
		totalSession = 0;
		state = State.NotRateYet;
	}
}
