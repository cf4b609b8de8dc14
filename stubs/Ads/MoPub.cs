// Stand-in for the MoPub ad SDK behind the game's AdSystemPluginMoPub: ads are always loaded; a shown ad
// stays up one frame, then finishes (a rewarded video grants its reward) and is dismissed. Requests are printed.
using System;
using System.Collections;
using UnityEngine;

public static class MoPub
{
	public static event Action<string> OnAdShown;
	public static event Action<string, string> OnAdFailed;
	public static event Action<string, string, int> OnAdRewarded;
	public static event Action<string> OnAdDismissed;

	static Runner runner;
	static string showing;

	public static bool IsInterstitialReady => showing == null;
	public static bool HasRewardedVideo => showing == null;

	public static void ShowInterstitial(string placement) => Show(placement, false);
	public static void ShowRewardedVideo(string placement) => Show(placement, true);

	static void Show(string placement, bool rewarded)
	{
		Debug.Log("[MoPub] show " + (rewarded ? "rewarded video " : "interstitial ") + placement);
		if (runner == null)
		{
			// The runner is gone only when the whole world was torn down, and the ad on screen with it.
			showing = null;
			var go = new GameObject("[MoPub]");
			go.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		if (showing != null)
		{
			OnAdFailed?.Invoke(placement, "an ad is already showing");
			return;
		}
		showing = placement;
		runner.StartCoroutine(Play(placement, rewarded));
	}

	static IEnumerator Play(string placement, bool rewarded)
	{
		OnAdShown?.Invoke(placement);
		yield return null;
		showing = null;
		Debug.Log("[MoPub] finished " + placement);
		if (rewarded)
			OnAdRewarded?.Invoke(placement, string.Empty, 0);
		OnAdDismissed?.Invoke(placement);
	}

	sealed class Runner : MonoBehaviour
	{
	}
}
