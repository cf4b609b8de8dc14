/*
 * Sends analytics to Firebase Analytics as soon as it is called, with no caching and no
 * initialization check. Simple events map to the LogEvent overloads that take one name and one
 * value. Dictionaries and the structured calls are turned into arrays of Parameter. Unlike the
 * Facebook and Flurry backends, the structured calls always send all four fixed parameters and
 * every custom parameter, empty or not, and number the custom parameters by position.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;

namespace LanvaTia.App.Core.Analytic
{
    public class FirebaseAnalytic : IAnalytic
    {
        /// <summary>
        /// When true, each call also writes a line to the Unity console.
        /// </summary>
        private bool _enableLog = false;

        public FirebaseAnalytic(bool enableLog = false)
        {
            _enableLog = enableLog;
        }

        /// <summary>
        /// Screens are only written to the console; nothing is sent to Firebase.
        /// </summary>
        public void LogScreen(string sceneName)
        {
            if (_enableLog)
                Debug.Log("Log Screen: " + sceneName + "");
        }

        public void LogEvent(string eventName)
        {
            if (_enableLog)
                Debug.Log(eventName);
            FirebaseAnalytics.LogEvent(eventName);
        }

        public void LogEvent(string eventName, string paramName, string value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            // paramName and value become a single Firebase parameter. The int, float and double
            // overloads do the same with a numeric value.
            FirebaseAnalytics.LogEvent(
                eventName,
                paramName,
                value
            );
        }

        public void LogEvent(string eventName, string paramName, int value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            FirebaseAnalytics.LogEvent(
                eventName,
                paramName,
                value
            );
        }

        public void LogEvent(string eventName, string paramName, float value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            FirebaseAnalytics.LogEvent(
                eventName,
                paramName,
                value
            );
        }

        public void LogEvent(string eventName, string paramName, double value)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            FirebaseAnalytics.LogEvent(
                eventName,
                paramName,
                value
            );
        }

        public void LogCustomEvent(string eventName, Dictionary<string, object> eventData)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + "");
            // The array is sized to the dictionary and filled in its enumeration order. String,
            // int, float, double and long values each get a typed Parameter.
            Parameter[] parameters = new Parameter[eventData.Count];
            int index = 0;
            foreach (KeyValuePair<string, object> item in eventData)
            {
                if (item.Value is string)
                {
                    parameters[index] = new Parameter(item.Key, (string)item.Value);
                }
                else if (item.Value is int)
                {
                    parameters[index] = new Parameter(item.Key, (int)item.Value);
                }
                else if (item.Value is float)
                {
                    parameters[index] = new Parameter(item.Key, (float)item.Value);
                }
                else if (item.Value is double)
                {
                    parameters[index] = new Parameter(item.Key, (double)item.Value);
                }
                else if (item.Value is long)
                {
                    parameters[index] = new Parameter(item.Key, (long)item.Value);
                }            
                // The index advances for every entry, whatever its type, so array slots follow the
                // dictionary's entries one to one.
                index++;
            }
            FirebaseAnalytics.LogEvent(
                eventName,
                parameters
            );
        }

        public void SendAnalyticsEvent(string eventName, string category, string subcategory1, string subcategory2, string value, params string[] customParameters)
        {
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " category=" + category + ", subcategory1=" + subcategory1 + ", subcategory2=" + subcategory2 + ", value=" + value + ", customParameters:" + string.Join(",", customParameters));

            // Four fixed slots come first, then one per custom parameter: {"a", "b"} gives an
            // array of 6, with cp1 = a at index 4 and cp2 = b at index 5.
            Parameter[] newParams = new Parameter[customParameters.Length + 4];
            // The fixed parameters are added even when null or empty, so every event carries the
            // same four names.
            newParams[0] = new Parameter("st1", category);
            newParams[1] = new Parameter("st2", subcategory1);
            newParams[2] = new Parameter("st3", subcategory2);
            newParams[3] = new Parameter("value", value);
            int numCustomParam = 1;
            foreach (var prop in customParameters)
            {
                // numCustomParam starts at 1, so slot numCustomParam + 3 is the first index after
                // the four fixed ones.
                newParams[numCustomParam + 3] = new Parameter("cp" + numCustomParam, prop);
                ++numCustomParam;
            }

            FirebaseAnalytics.LogEvent(
                eventName,
                newParams
                );
        }

        public void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters)
        {
            if (_enableLog)
                Debug.Log("Log Event: PurchaseEvent (productID:" + productID + ", usdPrice=" + usdPrice + ", transactionTimeInMillis=" + transactionTimeInMillis + ", transactionID=" + transactionID + "), customParameters:" + string.Join(",", customParameters));
            // Uses the same layout as SendAnalyticsEvent: productID, usdPrice,
            // transactionTimeInMillis and transactionID fill slots 0 to 3, and custom parameters
            // start at slot 4.
            Parameter[] newParams = new Parameter[customParameters.Length + 4];
            newParams[0] = new Parameter("productID", productID);
            // usdPrice is sent as a string, in invariant-culture formatting.
            newParams[1] = new Parameter("usdPrice", usdPrice.ToString(System.Globalization.CultureInfo.InvariantCulture));
            newParams[2] = new Parameter("transactionTimeInMillis", transactionTimeInMillis);
            newParams[3] = new Parameter("transactionID", transactionID);
            int numCustomParam = 1;
            foreach (var prop in customParameters)
            {
                newParams[numCustomParam + 3] = new Parameter("cp" + numCustomParam, prop);
                ++numCustomParam;
            }

            // Purchases use the fixed event name PurchaseEvent.
            FirebaseAnalytics.LogEvent(
                "PurchaseEvent",
                newParams
                );
        }

        /// <summary>
        /// Nothing happens on resume for this backend.
        /// </summary>
        public void OnResumeBackground()
        {
        }
    }
}
