/*
 * A console command that logs whether an interstitial ad and a rewarded ad are ready, asking the
 * injected ad manager each time it runs.
 */
using Zenject;

namespace LanvaTia.Console
{
	[Alias("Check Available")]
	[Category(new string[] { "Feature", "Advertisement" })]
	public class CheckAdAvailableCommand : DebugConsoleCommand
	{
		[Inject] private AdvertisementManager _adManager;

		public override void Execute(string[] args)
		{
			DebugConsole.LogNote(string.Format("Interstitial ad ready: {0}\nRewarded ad ready: {1}", _adManager.AdReady, _adManager.IsRewardedAdsReady()));
		}

		public override string HelpInfo()
		{
			return string.Empty;
		}
	}
}
