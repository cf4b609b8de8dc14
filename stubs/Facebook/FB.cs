// Stand-in for the Facebook SDK for Unity (Facebook.Unity): Init completes at once; each call is printed, nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete)
		{
			Debug.Log("[Facebook] Init");
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void ActivateApp()
		{
			Debug.Log("[Facebook] ActivateApp");
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			string values = parameters == null ? "" : string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));
			Debug.Log("[Facebook] LogAppEvent " + logEvent + (valueToSum.HasValue ? " valueToSum=" + valueToSum.Value : "") + " {" + values + "}");
		}
	}
}
