/*
 * A console command that shows a rewarded ad for the entered placement if one is ready for it; the
 * skip and finish callbacks it passes are empty.
 */
using Zenject;

namespace LanvaTia.Console
{
	[Alias("Show Rewarded Ad")]
	[Category(new string[] { "Feature", "Advertisement" })]
	public class ShowRewardedAdCommand : DebugConsoleCommand
	{
		[Inject] private AdvertisementManager _adManager;

		public string placement;

		public override void Execute(string[] args)
		{
			if (_adManager.IsRewardedAdsReady(placement))
			{
				_adManager.ShowRewardAd(placement, () => 
				{ 
					//onSkipLisenter
				}, 
				() =>
				{
					//onFinishedWactherAdListener
				});
			}
		}

		public override string HelpInfo()
		{
			return string.Empty;
		}
	}
}
