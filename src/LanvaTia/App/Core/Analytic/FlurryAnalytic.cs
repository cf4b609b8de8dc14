/*
 * Sends analytics through a Flurry platform object that exists only on Android and iOS players.
 * The constructor builds and initializes it there; elsewhere it stays null, and every method only
 * writes to the console if logging is enabled. All values are turned into strings, because
 * LogEventParam takes a string dictionary. The structured calls skip empty fields and renumber
 * custom parameters the same way the Facebook backend does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.ThirdParty.Flurry;

namespace LanvaTia.App.Core.Analytic
{
    /// <summary>
    /// API keys handed to the platform object's Init.
    /// </summary>
    public class FlurryConstant
    {
        public const string ANDROID_KEY = "YOUR_FLURRY_ANDROID_API_KEY";
        public const string IOS_KEY = "YOUR_FLURRY_IOS_API_KEY";
    }

    public class FlurryAnalytics : IAnalytic
    {
        private bool _enableLog = false;
        /// <summary>
        /// Null unless the constructor ran on an Android or iPhone player; every send checks it.
        /// </summary>
        private IFlurryPlatform _flurryPlatform = null;

        public FlurryAnalytics(bool enableLog = false)
        {
            _enableLog = enableLog;

            // Any other platform, the editor included, leaves _flurryPlatform null.
            if (Application.platform == RuntimePlatform.Android
                || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                string API_KEY = string.Empty;
                _flurryPlatform = new FlurryAndroid();
                API_KEY = FlurryConstant.ANDROID_KEY;
                _flurryPlatform.Init(API_KEY);
            }
        }

        /// <summary>
        /// Screens are only written to the console; nothing is sent to Flurry.
        /// </summary>
        public void LogScreen(string sceneName)
        {
            if (_enableLog)
                Debug.Log("Log Screen: " + sceneName + "");
        }

        public void LogEvent(string eventName)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " ");
            // The console line is written before this check, so it appears even where nothing is
            // sent.
            if (_flurryPlatform != null)
            {
                _flurryPlatform.LogEvent(eventName);
            }
        }

        public void LogEvent(string eventName, string paramName, string value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            if (_flurryPlatform != null)
            {
                // The value is wrapped in a one-entry string dictionary under paramName.
                _flurryPlatform.LogEventParam(eventName,
                    new Dictionary<string, string> { { paramName, value.ToString() } });
            }
        }

        public void LogEvent(string eventName, string paramName, int value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            if (_flurryPlatform != null)
            {
                _flurryPlatform.LogEventParam(eventName,
                    new Dictionary<string, string> { { paramName, value.ToString() } });
            }
        }

        public void LogEvent(string eventName, string paramName, float value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            if (_flurryPlatform != null)
            {
                // float and double use the current culture's ToString, so 1.5 can arrive as 1,5 on
                // devices with a comma decimal separator. The invariant usdPrice in
                // SendPurchaseEvent does not have this issue.
                _flurryPlatform.LogEventParam(eventName, 
                    new Dictionary<string, string> { { paramName, value.ToString() } });
            }
        }

        public void LogEvent(string eventName, string paramName, double value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            if (_flurryPlatform != null)
            {
                _flurryPlatform.LogEventParam(eventName, 
                    new Dictionary<string, string> { { paramName, value.ToString() } });
            }
        }

        public void LogCustomEvent(string eventName, Dictionary<string, object> eventData)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + "");
            // Null values are kept as null rather than converted. The dictionary is built even
            // when _flurryPlatform is null.
            Dictionary<string, string> flurryParam = new Dictionary<string, string>(eventData.Count);
            // Convert dictionary item from Object to string
            foreach (KeyValuePair<string, object> item in eventData)
                flurryParam.Add(item.Key, item.Value != null ? item.Value.ToString() : null);
            if (_flurryPlatform != null)
            {
                _flurryPlatform.LogEventParam(eventName, flurryParam);
            }
        }

        public void SendAnalyticsEvent(string eventName, string category, string subcategory1, string subcategory2, string value, params string[] customParameters)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " category=" + category + ", subcategory1=" + subcategory1 + ", subcategory2=" + subcategory2 + ", value=" + value + ", customParameters:" + string.Join(",", customParameters));
            // Keys st1, st2, st3 and value are added only for non-empty arguments.
            Dictionary<string, string> eParams = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(category))
            {
                eParams.Add("st1", category);
            }
            if (!string.IsNullOrEmpty(subcategory1))
            {
                eParams.Add("st2", subcategory1);
            }
            if (!string.IsNullOrEmpty(subcategory2))
            {
                eParams.Add("st3", subcategory2);
            }
            if (!string.IsNullOrEmpty(value))
            {
                eParams.Add("value", value);
            }
            if (customParameters != null)
            {
                // Empty entries that are skipped don't use up a number: {"", "x"} yields only cp1
                // = x.
                int numCustomParam = 1;
                for (int iIndex = 0; iIndex < customParameters.Length; iIndex++)
                {
                    if (string.IsNullOrEmpty(customParameters[iIndex]))
                        continue;

                    eParams.Add("cp" + numCustomParam, customParameters[iIndex]);
                    ++numCustomParam;
                }
            }

            // With no platform object, the built dictionary is discarded.
            if (_flurryPlatform != null)
            {
                _flurryPlatform.LogEventParam(eventName, eParams);
            }
        }

        public void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters)
        {
            if (_enableLog)
                Debug.Log("Log Event: PurchaseEvent (productID:" + productID + ", usdPrice=" + usdPrice + ", transactionTimeInMillis=" + transactionTimeInMillis + ", transactionID=" + transactionID + "), customParameters:" + string.Join(",", customParameters));
            // Fields follow the same rule: only non-empty strings are added, keyed by their
            // parameter names.
            Dictionary<string, string> newparams = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(productID))
            {
                newparams.Add("productID", productID);
            }
            // float.ToString is never empty, so usdPrice is always added, formatted in the invariant
            // culture.
            if (!string.IsNullOrEmpty(usdPrice.ToString()))
            {
                newparams.Add("usdPrice", usdPrice.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
            if (!string.IsNullOrEmpty(transactionTimeInMillis))
            {
                newparams.Add("transactionTimeInMillis", transactionTimeInMillis);
            }
            if (!string.IsNullOrEmpty(transactionID))
            {
                newparams.Add("transactionID", transactionID);
            }
            // Custom parameters follow the same cp1, cp2 numbering as SendAnalyticsEvent, counting
            // only non-empty entries.
            int numCustomParam = 1;
            if (customParameters != null)
            {
                for (int iIndex = 0; iIndex < customParameters.Length; iIndex++)
                {
                    if (string.IsNullOrEmpty(customParameters[iIndex]))
                        continue;

                    newparams.Add("cp" + numCustomParam, customParameters[iIndex]);
                    ++numCustomParam;
                }
            }

            if (_flurryPlatform != null)
            {
                // Purchases use the fixed event name PurchaseEvent, matching the other backends.
                _flurryPlatform.LogEventParam("PurchaseEvent", newparams);
            }
        }

        /// <summary>
        /// Nothing happens on resume for this backend.
        /// </summary>
        public void OnResumeBackground()
        {
        }
    }
}
