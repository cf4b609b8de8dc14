using RSG;
using System.Collections.Generic;
using UnityEngine;
using Jalnodor.Libraries.DarkMatter.Chronos;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using TinyJSON;

namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	internal class StoreFrontManifestData
	{
		/// <summary>
		/// Empty or missing means IAP picks the default server URL for the build type.
		/// </summary>
		public string verifyReceiptURL;// URL that is used to verify teh receipt returned by the iOS/Android store
		/// <summary>
		/// Each list is checked in order, and the first entry whose timer is active decides the
		/// store state.
		/// </summary>
		public Dictionary<string, List<StoreStateTimerData>> stateTimers = new Dictionary<string, List<StoreStateTimerData>>();// <store name, state timer per state (hour specific offers)>
		/// <summary>
		/// The dictionary key is the product ID passed to Unity IAP and used throughout StoreFront.
		/// </summary>
		public Dictionary<string, ProductData> products = new Dictionary<string, ProductData>(); // <productID, product>
	}

	internal class StoreStateTimerData
	{
		/// <summary>
		/// Must match a state key under iap/stores/&lt;store name&gt; in the manifest.
		/// </summary>
		public string state = string.Empty; //Jalnodor.Libraries.DarkMatter.StoreFront.StoreState<>
		/// <summary>
		/// Looked up with ChronosManager.GetTimeSequence; an unknown name is skipped.
		/// </summary>
		public string chronosTimerName = string.Empty; //Jalnodor.Libraries.DarkMatter.Chronos.TimeSequence
	}
}
