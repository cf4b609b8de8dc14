#if ENABLE_DEBUG_CONSOLE

using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using Zenject;
namespace LanvaTia.Console
{
	[Category("Feature", "Rate me")]
	[Alias("Reset")]
	class RateMeResetCommand : DebugConsoleCommand
	{
		[Inject]
		private GameData _data;

		public override void Execute(string[] args)
		{
			RateMeData progressData = _data.GetProfileData<RateMeData>();
			progressData.Reset();
			RateMeCommand.LogState(_data);
		}

		public override string HelpInfo()
		{
			return "Current Progress of Rate me\n" +
				"'rate me' to show current progress of rate me dialog\n" +
				"'rate me.reset' to reset the state of rate me";
		}
	}

	[Category("Feature", "Rate me")]
	[Alias("Show")]
	class RateMeShowCommand : DebugConsoleCommand
	{
		[Inject]
		private GameData _data;

		public override void Execute( string[] args )
		{
			RateMeData progressData = _data.GetProfileData<RateMeData>();
			progressData.lastGamePlace = 1;
			progressData.state = RateMeData.State.NotRateYet;
			progressData.totalSession = 10000;
			progressData.totalGamePlayed = 10000;

			RateMeCommand.LogState(_data);
		}

		public override string HelpInfo()
		{
			return "Current Progress of Rate me\n" +
				"'rate me' to show current progress of rate me dialog\n" +
				"'rate me.show' to forced show rate me";
		}
	}

	public class RateMeCommand
	{
		public static void LogState(GameData _data)
		{
			RateMeData progressData = _data.GetProfileData<RateMeData>();

			RateMeConfig rateMeConfig = _data.GetGlobalData<RateMeConfig>();

			string logText3 = "[ ";
			for (int i = 0; i < rateMeConfig.lastGamePlace.Count; ++i)
			{
				logText3 += rateMeConfig.lastGamePlace[i].ToString();
				if (i < rateMeConfig.lastGamePlace.Count - 1)
				{
					logText3 += ", ";
				}
				else
				{
					logText3 += " ]";
				}
			}

			string logText2 = string.Format("Condition: Progress --- Config\n" +
				"State: {0}\n" +
				"Total Session: {1} --- {2}\n" +
				"Total Game Played: {3} --- {4}\n" +
				"Last Game Rank: {5} --- {6}",
				new System.Object[] { progressData.state,
									progressData.totalSession, rateMeConfig.totalSession,
									progressData.totalGamePlayed, rateMeConfig.totalGamePlayed,
									progressData.lastGamePlace, logText3});
			DebugConsole.LogNote(logText2);
		}
	}
}
#endif
