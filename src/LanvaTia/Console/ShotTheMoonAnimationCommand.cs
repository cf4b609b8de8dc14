using UnityEngine;

#if ENABLE_DEBUG_CONSOLE
namespace LanvaTia.Console
{
	[Category("In game", "Shot the moon animation")]
	[Alias("Player")]
	class ShotTheMoonPlayerCommand : DebugConsoleCommand
	{
		public const string CHEAT_ENABLE_SHOT_THE_MOON = "STMCheat";
		public const string CHEAT_ENABLE_SHOT_THE_MOON_PLAYER_INDEX = "STMCheatIndex";

		public override void Execute( string[] args )
		{
			PlayerPrefs.SetInt(CHEAT_ENABLE_SHOT_THE_MOON, 1);
			PlayerPrefs.SetInt(CHEAT_ENABLE_SHOT_THE_MOON_PLAYER_INDEX, 0);
		}

		public override string HelpInfo()
		{
			return "Trigger shoot the moon on next trick\n" +
				"'shot the moon .[seat-index]' to trigger specific player to shoot the moon\n" +
				"'shot the moon .player' to trigger player to shoot the moon";
		}
	}

	[Category("In game", "Shot the moon animation")]
	[Alias("Player index")]
	class ShotTheMoonOtherCommand : DebugConsoleCommand
	{
		public const string CHEAT_ENABLE_SHOT_THE_MOON = "STMCheat";
		public const string CHEAT_ENABLE_SHOT_THE_MOON_PLAYER_INDEX = "STMCheatIndex";

		public int PlayerIndex;

		public override void Execute( string[] args )
		{
			PlayerPrefs.SetInt(CHEAT_ENABLE_SHOT_THE_MOON, 1);
			PlayerPrefs.SetInt(CHEAT_ENABLE_SHOT_THE_MOON_PLAYER_INDEX, PlayerIndex);
		}

		public override string HelpInfo()
		{
			return "Trigger shoot the moon on next trick\n" +
				"'shot the moon .[seat-index]' to trigger specific player to shoot the moon\n" +
				"'shot the moon .player' to trigger player to shoot the moon\n" +
				"'shot the moon .clear to clean up cheat state";
		}
	}


	[Category("In game", "Shot the moon animation")]
	[Alias("Clear")]
	class ShotTheMoonClearCommand : DebugConsoleCommand
	{
		public const string CHEAT_ENABLE_SHOT_THE_MOON = "STMCheat";
		public const string CHEAT_ENABLE_SHOT_THE_MOON_PLAYER_INDEX = "STMCheatIndex";

		public override void Execute( string[] args )
		{
			PlayerPrefs.DeleteKey(CHEAT_ENABLE_SHOT_THE_MOON);
			PlayerPrefs.DeleteKey(CHEAT_ENABLE_SHOT_THE_MOON_PLAYER_INDEX);
		}

		public override string HelpInfo()
		{
			return "Trigger shoot the moon on next trick\n" +
				"'shot the moon .[seat-index]' to trigger specific player to shoot the moon\n" +
				"'shot the moon .clear to clean up cheat state";
		}
	}
}
#endif
