/*
 * Contract for asking the ad system to show an interstitial or a rewarded video for a placement.
 */
namespace Jalnodor.Libraries.DarkMatter.Ads
{
	public interface IAdSystemPlugin
	{
		void showInterstitial (string placement);
		void showRewardedVideo (string placement);
	}
}
