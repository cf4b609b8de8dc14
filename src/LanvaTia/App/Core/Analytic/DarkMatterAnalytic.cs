/*
 * Forwards only the two structured calls, SendAnalyticsEvent and SendPurchaseEvent, to the
 * DarkMatter AnalyticsAPI singleton. Every other IAnalytic member is an empty method.
 */
using Jalnodor.Libraries.DarkMatter.Analytics;
using System.Collections.Generic;

namespace LanvaTia.App.Core.Analytic
{
    public class DarkMatterAnalytic : IAnalytic
    {
        public DarkMatterAnalytic()
        {
        }

        /// <summary>
        /// Screens and plain events are dropped here, so they reach only the other backends.
        /// </summary>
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

        public void SendAnalyticsEvent(string eventName, string category, string subcategory1, string subcategory2, string value, params string[] customParameters)
        {
            // Arguments pass through unchanged, including null or empty fields and custom
            // parameters. None of the filtering done by the Facebook and Flurry backends happens
            // here.
            AnalyticsAPI.Instance.SendAnalyticsEvent(eventName, category, subcategory1, subcategory2, value, customParameters);
        }

        public void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters)
        {
            AnalyticsAPI.Instance.SendPurchaseEvent(productID, usdPrice, transactionTimeInMillis, transactionID, customParameters);
        }

        /// <summary>
        /// Nothing happens on resume for this backend.
        /// </summary>
        public void OnResumeBackground()
        {
        }
    }
}
