using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanvaTia.ThirdParty.Flurry
{
    /// <summary>
    /// Flurry on Android. No Flurry SDK is present here, so each call is printed.
    /// </summary>
    public class FlurryAndroid : IFlurryPlatform
    {
        public void Init(string keyFlurry)
        {
            Debug.Log("[Flurry] Init " + keyFlurry);
        }

        public void LogEvent(string eventName)
        {
            Debug.Log("[Flurry] LogEvent " + eventName);
        }

        public void LogEventParam(string eventName, Dictionary<string, string> eventData)
        {
            Debug.Log("[Flurry] LogEvent " + eventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
