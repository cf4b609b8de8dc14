using System.Collections.Generic;
using LanvaTia.App.Core.Data;

/// <summary>
/// Shortcuts over GameData used by the views.
/// </summary>
public static class GameDataExt
{
	/// <summary>
	/// The animation timings for the game speed chosen in the settings.
	/// </summary>
	public static Hearts.Config.SpeedConfig SpeedConfig(this GameData gameData)
	{
		Dictionary<GameSpeed, Hearts.Config.SpeedConfig> speeds = gameData.GetGlobalData<Hearts.Config.AnimationConfig>().speedAnim;
		return speeds[gameData.GetGlobalData<GameSettingData>().gameSpeed];
	}

	/// <summary>
	/// True while the player has neither rated nor declined, has played the configured number of
	/// games and sessions, and finished the last game in one of the configured places.
	/// </summary>
	public static bool IsShowRateMe(this GameData gameData)
	{
		RateMeData data = gameData.GetProfileData<RateMeData>();
		RateMeConfig config = gameData.GetGlobalData<RateMeConfig>();
		return data.state == RateMeData.State.NotRateYet
			&& data.totalGamePlayed >= config.totalGamePlayed
			&& data.totalSession >= config.totalSession
			&& config.lastGamePlace.Contains(data.lastGamePlace);
	}
}
