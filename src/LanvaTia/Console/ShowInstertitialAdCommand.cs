/*
 * A console command that shows an interstitial ad for the entered placement, doing nothing when
 * the ad manager reports no ad ready.
 */
using Zenject;

namespace LanvaTia.Console
{
	[Alias("Show Instertitial Ad")]
	[Category(new string[] { "Feature", "Advertisement" })]
	public class ShowInstertitialAdCommand : DebugConsoleCommand
	{
		[Inject] private AdvertisementManager _adManager;

		public string placement;

		public override void Execute(string[] args)
		{
			if (_adManager.AdReady)
			{
				_adManager.ShowAd(placement);
			}
		}


		public override string HelpInfo()
		{
			return string.Empty;
		}
	}
}
