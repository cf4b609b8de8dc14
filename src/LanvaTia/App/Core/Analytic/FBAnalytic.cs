/*
 * Sends analytics to Facebook App Events and holds events back while the SDK is not initialized.
 * The constructor starts FB.Init if needed, and its callback activates the app and replays the
 * cache through SendCacheEvent. Every logging method first checks FB.IsInitialized. If it is
 * false, the method stores an EventCacheModel in the list inherited from ICacheEvent and returns;
 * otherwise it calls FB.LogAppEvent directly. SendAnalyticsEvent and SendPurchaseEvent build the
 * same parameter dictionary on both paths, so a cached event carries exactly what would have been
 * sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.Unity;

namespace LanvaTia.App.Core.Analytic
{
    public class FBAnalytic : ICacheEvent, IAnalytic
    {
        /// <summary>
        /// When true, each call also writes a line to the Unity console.
        /// </summary>
        private bool _enableLog = false;

        public FBAnalytic(bool enableLog = false)
        {
            _enableLog = enableLog;
            // If the SDK is already initialized only the activation runs. Nothing is replayed,
            // since this instance cannot have cached any event yet.
            if (FB.IsInitialized)
                FB.ActivateApp();
            else
            {
                FB.Init(() =>
                {
                    FB.ActivateApp();
                    SendCacheEvent();
                });
            }
                
        }

        /// <summary>
        /// Screens are only written to the console; nothing is sent to Facebook.
        /// </summary>
        public void LogScreen(string sceneName)
        {
            if (_enableLog)
                Debug.Log("Log Screen: " + sceneName + "");

        }

        public void LogEvent(string eventName)
        {
            if (!FB.IsInitialized)
            {
                // Cached with null data, so the replay later sends it with no parameters.
                AddCacheEvent(new EventCacheModel(eventName, null));
                return;
            }
            if (_enableLog)
                Debug.Log(eventName);
            FB.LogAppEvent(eventName, null, null);
        }

        public void LogEvent(string eventName, string paramName, string value)
        {
            if (!FB.IsInitialized)
            {
                // A one-entry dictionary is built for the cache so that the replay sends the
                // parameter under the same name.
                AddCacheEvent(new EventCacheModel(eventName, new Dictionary<string, object> { { paramName, value } }));
                return;
            }
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            // Sends 0 as the value to sum, whereas the structured methods and the replay send
            // null.
            FB.LogAppEvent(
                eventName,
                0,
                new Dictionary<string, object>()
                {
                        { paramName, value }
                }
            );
        }

        public void LogEvent(string eventName, string paramName, int value)
        {
            if (!FB.IsInitialized)
            {
                AddCacheEvent(new EventCacheModel(eventName, new Dictionary<string, object> { { paramName, value } }));
                return;
            }
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            FB.LogAppEvent(
                eventName,
                0,
                new Dictionary<string, object>()
                {
                        { paramName, value }
                }
            );
        }

        public void LogEvent(string eventName, string paramName, float value)
        {
            if (!FB.IsInitialized)
            {
                AddCacheEvent(new EventCacheModel(eventName, new Dictionary<string, object> { { paramName, value } }));
                return;
            }
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            FB.LogAppEvent(
                eventName,
                0,
                new Dictionary<string, object>()
                {
                        { paramName, value }
                }
            );
        }

        public void LogEvent(string eventName, string paramName, double value)
        {
            if (!FB.IsInitialized)
            {
                AddCacheEvent(new EventCacheModel(eventName, new Dictionary<string, object> { { paramName, value } }));
                return;
            }
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + " param: " + paramName + "=" + value + "");
            FB.LogAppEvent(
                eventName,
                0,
                new Dictionary<string, object>()
                {
                        { paramName, value }
                }
            );
        }

        public void LogCustomEvent(string eventName, Dictionary<string, object> eventData)
        {
            if (!FB.IsInitialized)
            {
                // eventData is stored by reference when cached, so any changes the caller makes to
                // it before the replay are sent too.
                AddCacheEvent(new EventCacheModel(eventName, eventData));
                return;
            }
            if (_enableLog)
                Debug.Log("Log Event: " + eventName + "");
            FB.LogAppEvent(
                eventName,
                0,
                eventData
            );
        }

        public void SendAnalyticsEvent(string eventName, string category, string subcategory1, string subcategory2, string value, params string[] customParameters)
        {
            Dictionary<string, object> newEventData = new Dictionary<string, object>();
            // Only non-empty fields are added, under the fixed keys st1, st2, st3 and value.
            if (!string.IsNullOrEmpty(category))
            {
                newEventData.Add("st1", category);
            }
            if (!string.IsNullOrEmpty(subcategory1))
            {
                newEventData.Add("st2", subcategory1);
            }
            if (!string.IsNullOrEmpty(subcategory2))
            {
                newEventData.Add("st3", subcategory2);
            }
            if (!string.IsNullOrEmpty(value))
            {
                newEventData.Add("value", value);
            }

            // Numbering counts only non-empty custom parameters: {"a", "", "b"} yields cp1 = a and
            // cp2 = b, with no gap.
            int numCustomParam = 1;
            if (customParameters != null)
            {
                for (int iIndex = 0; iIndex < customParameters.Length; iIndex++)
                {
                    if (string.IsNullOrEmpty(customParameters[iIndex]))
                        continue;

                    newEventData.Add("cp" + numCustomParam, customParameters[iIndex]);
                    ++numCustomParam;
                }
            }        
            
            // The dictionary is built before this check so that the cached event matches what
            // would have been sent.
            if (!FB.IsInitialized)
            {
                AddCacheEvent(new EventCacheModel(eventName, newEventData));
                return;
            }
                
            // An event with no non-empty fields is logged with null parameters.
            FB.LogAppEvent(
                eventName,
                null,
                newEventData.Count > 0 ? newEventData : null);
        }

        public void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters)
        {
            Dictionary<string, object> newEventData = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(productID))
            {
                newEventData.Add("productID", productID);
            }
            // A float always formats to non-empty text, so usdPrice is always added, and it is
            // stored as a float rather than a string.
            if (!string.IsNullOrEmpty(usdPrice.ToString()))
            {
                newEventData.Add("usdPrice", usdPrice);
            }
            if (!string.IsNullOrEmpty(transactionTimeInMillis))
            {
                newEventData.Add("transactionTimeInMillis", transactionTimeInMillis);
            }
            if (!string.IsNullOrEmpty(transactionID))
            {
                newEventData.Add("transactionID", transactionID);
            }
            int numCustomParam = 1;
            if (customParameters != null)
            {
                for (int iIndex = 0; iIndex < customParameters.Length; iIndex++)
                {
                    if (string.IsNullOrEmpty(customParameters[iIndex]))
                        continue;

                    newEventData.Add("cp" + numCustomParam, customParameters[iIndex]);
                    ++numCustomParam;
                }
            }   
            
            if (!FB.IsInitialized)
            {
                // Purchases are logged under the fixed name PurchaseEvent, whether cached or sent.
                AddCacheEvent(new EventCacheModel("PurchaseEvent", newEventData));
                return;
            }
                
            FB.LogAppEvent(
                "PurchaseEvent",
                null,
                newEventData.Count > 0 ? newEventData : null);
        }

        /// <summary>
        /// Called only from the constructor's FB.Init callback. Each cached event is sent in the
        /// order it was added, empty or null data becomes null, and the list is then cleared.
        /// </summary>
        private void SendCacheEvent()
        {
            if(_enableLog)
                Debug.Log("SendCacheEvent " + _listCacheModel.Count);
            foreach (EventCacheModel cacheModel in _listCacheModel)
            {
                FB.LogAppEvent(
                cacheModel.EventName,
                null,
                cacheModel.EventData == null || cacheModel.EventData.Count == 0 ? null : cacheModel.EventData);
            }
            ClearCache();
        }

        /// <summary>
        /// Re-activates the app on resume, starting FB.Init first if the SDK is still not ready.
        /// This callback only activates the app and does not replay the cache.
        /// </summary>
        public void OnResumeBackground()
        {
            if (_enableLog)
                Debug.Log("FBAnalytic OnResumeBackground");
            if (FB.IsInitialized)
                FB.ActivateApp();
            else
            {
                FB.Init(() =>
                {
                    FB.ActivateApp();
                });
            }
                
        }
    }
}
