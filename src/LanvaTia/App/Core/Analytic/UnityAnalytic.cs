/*
 * Implements every IAnalytic member as an empty method, so an instance accepts all analytics calls
 * and sends nothing anywhere.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.Core.Analytic
{
    public class UnityAnalytic : IAnalytic
    {
        /// <summary>
        /// Holds no state, so the constructor has nothing to set up.
        /// </summary>
        public UnityAnalytic()
        {
        }

        public void LogScreen(string sceneName)
        {
        }

        public void LogEvent(string eventName)
        {
        }

        public void LogEvent(string eventName, string paramName, string value)
        {
        }

        public void LogEvent(string eventName, string paramName, int value)
        {
        }

        public void LogEvent(string eventName, string paramName, float value)
        {
        }

        public void LogEvent(string eventName, string paramName, double value)
        {
        }

        public void LogCustomEvent(string eventName, Dictionary<string, object> eventData)
        {
        }

        /// <summary>
        /// Structured and purchase events are dropped too, unlike the DarkMatter backend, which
        /// forwards those two.
        /// </summary>
        public void SendAnalyticsEvent(string eventName, string category, string subcategory1, string subcategory2, string value, params string[] customParameters)
        {
        }

        public void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters)
        {
        }

        /// <summary>
        /// Resume has no effect.
        /// </summary>
        public void OnResumeBackground()
        {
        }
    }
}
