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
	/// True while the player has neither rated nor declined, has played at least the configured
	/// number of games (and at least one) and sessions, and the last game's place is one the config
	/// lists (any place when the list is empty).
	/// </summary>
	public static bool IsShowRateMe(this GameData gameData)
	{
		RateMeData data = gameData.GetProfileData<RateMeData>();
		RateMeConfig config = gameData.GetGlobalData<RateMeConfig>();
		if (data == null || config == null || data.state != RateMeData.State.NotRateYet)
			return false;
		if (data.totalGamePlayed < System.Math.Max(1, config.totalGamePlayed) || data.totalSession < config.totalSession)
			return false;
		return config.lastGamePlace == null || config.lastGamePlace.Count == 0 || config.lastGamePlace.Contains(data.lastGamePlace);
	}
}
