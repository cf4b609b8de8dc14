namespace Jalnodor.Libraries.DarkMatter.Ads
{
	/// <summary>
	/// The ad system over the MoPub SDK: shows ads by placement; outcomes come back through
	/// AdSystemAdapter.
	/// </summary>
	public class AdSystemPluginMoPub : IAdSystemPlugin
	{
		public static IAdSystemPlugin Instance { get; } = new AdSystemPluginMoPub();

		public static bool adReady
		{
			get { return MoPub.IsInterstitialReady; }
		}

		public static bool rewardedVideoAdReady
		{
			get { return MoPub.HasRewardedVideo; }
		}

		public void showInterstitial(string placement)
		{
			MoPub.ShowInterstitial(placement);
		}

		public void showRewardedVideo(string placement)
		{
			MoPub.ShowRewardedVideo(placement);
		}
	}
}
