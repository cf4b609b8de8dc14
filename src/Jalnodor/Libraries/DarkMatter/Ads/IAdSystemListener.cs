/*
 * Callback contract an ad system uses to report each placement's progress: loading, ready, shown,
 * dismissed, errors and granted rewards.
 */
namespace Jalnodor.Libraries.DarkMatter.Ads
{
	public interface IAdSystemListener
	{
		void onAdLoading (string placement);
		void onAdReady (string placement);
		void onAdShown (string placement);
		void onAdDismissed (string placement);
		void onAdError (string placement, string errorReason);
		void onAdRewarded (string placement, string rewardLabel, int rewardAmount);
	}
}
