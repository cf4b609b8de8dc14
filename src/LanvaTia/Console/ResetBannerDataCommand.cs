/*
 * Resets every profile banner's click counter to zero, then saves the profile data so the change
 * persists.
 */
using System;
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using Zenject;

namespace LanvaTia.Console
{
	[Category("Data", "Banner")]
	[Alias("Reset Times")]
	public class ResetBannerDataCommand : DebugConsoleCommand
	{
		[Inject]
		private GameData _gameData;

		public ResetBannerDataCommand()
		{
		}

		public override void Execute(string[] args)
		{
			BannerData bannerData = _gameData.GetProfileData<BannerData>();
			foreach (KeyValuePair<string, ProfileBanner> banner in bannerData.banners)
			{
				banner.Value.clickTimes = 0;
			}
			// A single save after the loop writes all the reset counts at once. Without it, the
			// zeros would stay only in memory.
			_gameData.SaveProfileData();
		}

		public override string HelpInfo()
		{
			return "Clear banner click times";
		}
	}
}
