namespace Jalnodor.Libraries.DarkMatter.Ads
{
	/// <summary>
	/// Passes the MoPub SDK's ad events on to the game's listener; events before a listener is set
	/// are dropped.
	/// </summary>
	public static class AdSystemAdapter
	{
		public static IAdSystemListener listener;

		static AdSystemAdapter()
		{
			MoPub.OnAdShown += placement => { if (listener != null) listener.onAdShown(placement); };
			MoPub.OnAdFailed += (placement, error) => { if (listener != null) listener.onAdError(placement, error); };
			MoPub.OnAdRewarded += (placement, label, amount) => { if (listener != null) listener.onAdRewarded(placement, label, amount); };
			MoPub.OnAdDismissed += placement => { if (listener != null) listener.onAdDismissed(placement); };
		}
	}
}
