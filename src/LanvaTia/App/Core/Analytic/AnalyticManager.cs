/*
 * Fans every analytics call out to a set of IAnalytic backends, and implements IAnalytic itself so
 * callers use one object. Backends live in a dictionary keyed by their runtime type, filled in
 * Awake with the Facebook, Firebase, Flurry and DarkMatter implementations. Each public method
 * loops over the registered backends in dictionary order and forwards its arguments unchanged. The
 * one exception is the object overload of SendAnalyticsEvent, which turns its values into strings
 * first. A resume from pause is forwarded as OnResumeBackground.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.App.Core.Analytic
{
    public class AnalyticManager : AbstractGameSystem, IAnalytic
    {
        /// <summary>
        /// Keyed by concrete type, so at most one backend of each class is registered.
        /// </summary>
        private Dictionary<Type, IAnalytic> _listAnalytic = new Dictionary<Type, IAnalytic>();

        public AnalyticManager()
        {
        }

        void Awake()
        {
            // Until this runs the dictionary is empty, and every log call reaches no backend.
            AddAnalytic(new FBAnalytic());
            AddAnalytic(new FirebaseAnalytic());
            AddAnalytic(new FlurryAnalytics());
            AddAnalytic(new DarkMatterAnalytic());
        }

        public void AddAnalytic(IAnalytic baseAnalytic)
        {
            // A second instance of a type already registered is ignored, not swapped in. To
            // replace one, call RemoveAnalytic with its type first.
            if (_listAnalytic.ContainsKey(baseAnalytic.GetType()))
                return;
            _listAnalytic.Add(baseAnalytic.GetType(), baseAnalytic);
        }

        public void RemoveAnalytic(Type typeAnalytic)
        {
            if (!_listAnalytic.ContainsKey(typeAnalytic))
                return;
            _listAnalytic.Remove(typeAnalytic);
        }

        public void LogScreen(string sceneName)
        {
            // An exception thrown by one backend ends the loop, so the backends after it miss the
            // call.
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.LogScreen(sceneName);
        }

        public void LogEvent(string eventName)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.LogEvent(eventName);
        }

        public void LogEvent(string eventName, string paramName, string value)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.LogEvent(eventName, paramName, value);
        }

        public void LogEvent(string eventName, string paramName, int value)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.LogEvent(eventName, paramName, value);
        }

        public void LogEvent(string eventName, string paramName, float value)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.LogEvent(eventName, paramName, value);
        }

        public void LogEvent(string eventName, string paramName, double value)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.LogEvent(eventName, paramName, value);
        }

        public void LogCustomEvent(string eventName, Dictionary<string, object> eventData)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.LogCustomEvent(eventName, eventData);
        }

        public void SendAnalyticsEvent(string eventName, string st1, string st2, string st3, string value, params string[] customParameters)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.SendAnalyticsEvent(eventName, st1, st2, st3, value, customParameters);
        }

        public void SendAnalyticsEvent(string eventName, object st1, object st2, object st3, object value, params object[] customParameters)
        {
            string[] newParams = new string[0];
            if (customParameters != null)
            {
                // Concatenating with string.Empty turns null into an empty string and anything
                // else into its ToString text, e.g. {5, null} becomes {"5", ""}. With null
                // customParameters an empty array is sent.
                newParams = Array.ConvertAll<object, string>(customParameters, p=> p + string.Empty);
            }
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.SendAnalyticsEvent(eventName, st1 + String.Empty, st2 + String.Empty, st3 + String.Empty, value + String.Empty, newParams);
        }

        public void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters)
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.SendPurchaseEvent(productID, usdPrice, transactionTimeInMillis, transactionID, customParameters);
        }

        public void OnResumeBackground()
        {
            foreach (IAnalytic analytic in _listAnalytic.Values)
                analytic.OnResumeBackground();
        }
        void OnApplicationPause(bool pauseStatus)
        {
            // Only the resume (pauseStatus false) is forwarded; going into pause sends nothing.
            if (!pauseStatus)
                OnResumeBackground();
        }
    }
}
