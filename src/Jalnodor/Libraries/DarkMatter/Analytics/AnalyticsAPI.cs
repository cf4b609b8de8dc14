namespace Jalnodor.Libraries.DarkMatter.Analytics
{
    using UnityEngine;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using TinyJSON;
    
    /// <summary>
    /// API for dispatching analytic events to a server.
    /// </summary>
    [Serializable]
    public class AnalyticsAPI : IAnalyticsTracker
    {
        //Constants
        private const int MAX_CUSTOM_PARAMETERS = 10;
        #region Config
        /// <summary>
        /// Gets a value used to turn off events from being collected or sent. Useful for automated tests.
        /// </summary>
        /// <value>A value indicating whether or not events may be sent to the server.</value>
        public bool canSendEvents { 
            get { return _canSendEvents; }
            set { _canSendEvents = value; }
        }
        [SerializeField]
        private bool _canSendEvents = true;

        /// <summary>
        /// Load config from analytic manifest.
        /// </summary>
        private void loadConfig()
        {
            //Valid for entire instance
            _flurryAppKey = Manifest.Instance.GetValue<string>(_flurryAppKey, "analytics", "flurryAppKey");
            _logEvents = Manifest.Instance.GetValue<bool>(_logEvents, "analytics", "logEvents");
            canSendEvents = Manifest.Instance.GetValue<bool>(_canSendEvents, "analytics", "canSendEvents");

            //Warn if something is wrong.
            if (_logEvents && !Debug.isDebugBuild)
            {
                LogService.LogWarning("Analytics Event Logging is ON in a non-development build!");
            }
        }
        #endregion

        /// <summary>
        /// Flurry Application Key
        /// </summary>
        [SerializeField]
        private string _flurryAppKey;

        #region Member Variables    
        /// <summary>
        /// Reference to the Event Manager.
        /// </summary>
        [NonSerialized]
        private EventManager _eventManager;
        /// <summary>
        /// Whether or not to log events.
        /// </summary>
        [SerializeField]
        private bool _logEvents;
        private static AnalyticsAPI _instance;

        private static bool _freshLaunch = true;
        #endregion

        #region Properties
        /// <summary>
        /// Get the singleton instance of this class.
        /// </summary>
        /// <value>The singleton instance, or null if not yet pre-initialized.</value>
        public static AnalyticsAPI Instance
        {
            get {
                return _instance;
            }
        }

        [NonSerialized]
        private bool _initialized;
        public bool initialized 
        {
            get { return _initialized; }
            private set { _initialized = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes core data needed to work with Analytics without any network communication ability.
        /// </summary>
        public void PreInitialize()
        {
            // Only one instance may register; a second call throws, including a repeat call on the
            // same object, since _instance is never cleared here.
            if (_instance != null) 
            {
                throw new Exception("There is more then one instance of the AnalyticsAPI in the project");
            }
            _instance = this;
            // The event manager loads the saved queue in its constructor, so events persisted by
            // an earlier run are restored here, before Initialize.
            _eventManager = new EventManager();
            _freshLaunch = true;
        }

        /// <summary>
        /// Initialize the DarkMatter Analytics system.
        /// </summary>
        public void Initialize(Func<IEnumerator, Coroutine> coroutine)
        {
            // Config must load before Flurry and the event manager start, because it supplies the
            // app key and the verbose-logging flag passed to them.
            loadConfig();

            //Initialize the flurry agent for analytics to use.
            if (!String.IsNullOrEmpty(this._flurryAppKey)) {
            AnalyticsUtilities.InitializeFlurry (_flurryAppKey);
            }

            //Initialize the Event Manager with the current game token
            _eventManager.Initialize(coroutine, _logEvents);

            // Publishes the singleton to DarkMatter only after the event manager has read its
            // manifest values.
            DarkMatter.Instance.analytics = _instance;

            // Resume current session or start a new one.
            TimeSpan remaining = TimeSpan.Zero;
            // A stored session length means the previous run ended without a session-end event
            // being sent; that event is sent late here.
            if (PlayerPrefs.HasKey("Jalnodor.Libraries.DarkMatter.Analytics.SessionLength")) 
            {
                remaining = TimeSpan.FromSeconds(PlayerPrefs.GetInt("Jalnodor.Libraries.DarkMatter.Analytics.SessionLength"));
            }

            // Properties must be initialized before any event is created below, including the late
            // session end from the previous run.
            EventProperties.InitializeProperties();
            if (remaining != TimeSpan.Zero) {
                SendSessionEndEvent(remaining);
            }
            // Either the current key or the older Magic-named key counts as an earlier launch, so
            // devices that stored either never send a second first-launch event.
            if (!PlayerPrefs.HasKey("Jalnodor.Libraries.DarkMatter.Analytics.FirstLaunch") && !PlayerPrefs.HasKey("Jalnodor.Libraries.Magic.Analytics.FirstLaunch")) {
                this.SendFirstLaunchEvent();
            }
            // Set before OnApplicationPause(false), which does nothing until initialized is true;
            // that call sends the LAUNCH session start.
            initialized = true;
            OnApplicationPause (false);
        }

        #region AB Testing
        /// <summary>
        /// Set the ab testing group the user is in.
        /// </summary>
        /// <param name='groupID'>Group identifier.</param>
        public void SetABGroup( int groupID )
        {
            EventProperties.abGroup = groupID.ToString();
        }
        #endregion

        #region IAnalyticsTracker implementation
        /// <summary>
        /// Sends an analytics event to the server.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="category">Category.</param>
        /// <param name="subcategory1">Subcategory1.</param>
        /// <param name="subcategory2">Subcategory2.</param>
        /// <param name="value">Value.</param>
        /// <param name="customParameters">Custom parameters.</param>
        public void SendAnalyticsEvent( string eventName, string category, string subcategory1, string subcategory2, string value, params string[] customParameters )
        {
            // Purchases routed through the generic call skip the CRITICAL flag and the transaction
            // fields, so debug builds report the misuse.
            if (Debug.isDebugBuild && eventName == "iap") {
                LogService.LogError("DarkMatter.Analytics: IAP_SUCCESS events must use the AnalyticsAPI.SendPurchaseEvent(...) method instead!");
            }

            EventProperties properties = EventProperties.CreateEvent(eventName, category, subcategory1, subcategory2, value);
            if (customParameters != null && customParameters.Length > 0) {
                // Only logged in debug builds; the parameters are still passed on, and how many
                // survive depends on setCustomParameters.
                if (Debug.isDebugBuild && customParameters.Length > MAX_CUSTOM_PARAMETERS) {
                    LogService.LogError("DarkMatter.Analytics: Too many custom parameters sent on " + eventName + " event!  Some might be lost");
                }
                properties.setCustomParameters(customParameters);
            }

            _eventManager.AddEvent(properties, EventFlags.NORMAL);

        }

        /// <summary>
        /// Sends a purchase event to the server.
        /// </summary>
        /// <remarks>
        /// Use this api for all purchase events.
        /// </remarks>
        /// <param name="productID">Store specific asset ID.</param>
        /// <param name="usdPrice">USD price.</param>
        /// <param name="transactionTimeInMillis">Transaction time in millis since unix epoch.</param>
        /// <param name="transactionID">Unique transaction ID.</param>
        /// <param name="customParameters">Custom parameters.</param>
        public void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters)
        {
            // Only warns; the purchase is still queued with the empty or null ID.
            if ( string.IsNullOrEmpty( transactionID ) )
            {
                LogService.LogWarning("DarkMatter.Analytics: Purchase event transactionID is invalid.");
            }

            // The transaction time and ID always take the first two custom slots, ahead of the
            // caller's parameters. For example, 3 caller parameters give an array of 5.
            int customParamLength = customParameters == null ? 0 : customParameters.Length;
            string[] customParams = new string[customParamLength + 2];
            customParams[0] = transactionTimeInMillis;
            customParams[1] = transactionID;
            for (int i = 2; i < customParams.Length; i++)
            {
                customParams[i] = customParameters[i-2];
            }

            EventProperties properties = EventProperties.CreateEvent("iap", productID, null, null, usdPrice.ToString(System.Globalization.CultureInfo.InvariantCulture));
            properties.setCustomParameters(customParams);
            // CRITICAL keeps the purchase from being chosen first when a full queue must drop
            // events.
            _eventManager.AddEvent(properties, EventFlags.CRITICAL);
        }

        /// <summary>
        /// Send Facebook user information as an analytics event.
        /// </summary>
        /// <param name="fbid">Fb id.</param>
        /// <param name="customParameters">Specify in an order similar to First Name,Last Name,Gender,Country,Locale,Username.</param> 
        public void SendFacebookUserInfoEvent( string fbid, params string[] customParameters )
        {
            this.SendAnalyticsEvent("fbuser", null, null, null, fbid, customParameters);
        }
        #endregion
        /// <summary>
        /// Event handle for application pausing
        /// </summary>
        /// <param name="pauseStatus">whether the game should be paused.</param>
        public void OnApplicationPause(bool pauseStatus)
        {
            if (initialized) {
                if (pauseStatus) {
                    SendSessionEndEvent();
                } else {
                    // Resuming first flushes any session length left in PlayerPrefs, so an unsent
                    // end event is sent before the new session starts.
                    if (PlayerPrefs.HasKey("Jalnodor.Libraries.DarkMatter.Analytics.SessionLength"))
                    {
                        var remaining = TimeSpan.FromSeconds(PlayerPrefs.GetInt("Jalnodor.Libraries.DarkMatter.Analytics.SessionLength"));
                        if (remaining != TimeSpan.Zero) {
                            SendSessionEndEvent(remaining);
                        }
                    }
                    // Only the first resume after PreInitialize reports LAUNCH; every later resume
                    // reports RESUME.
                    SendSessionStartEvent(_freshLaunch);
                    _freshLaunch = false;
                }
            }
        }

        /// <summary>
        /// Called when the application quits.
        /// </summary>
        public void OnApplicationQuit()
        {
            if ( initialized )
            {
                //Send a pause event since OnApplicationPause may not be called.
                SendSessionEndEvent();
                // Saves at once rather than waiting for LateUpdate, which may not run again after
                // quit.
                _eventManager.SaveQueueNow();
            }
        }
        /// <summary>
        /// Call this method each update loop (or in FixedUpdate)
        /// </summary>
        public void Update()
        {
            if (initialized) {
                // Time spans are updated before the manager, so a flush triggered this frame sees
                // the current session length.
                EventProperties.UpdateTimeSpans();
                _eventManager.Update();
            }
        }

        public void LateUpdate() {
            if (initialized) {
                // Saving happens in LateUpdate so that several queue changes in one frame cause a
                // single PlayerPrefs write.
                _eventManager.LateUpdate();
            }
        }

        #endregion

        #region Private Methods

        private void SendFirstLaunchEvent()
        {
            // The flag is written and saved before the event is queued, so a crash after this
            // point cannot cause the first-launch event to be sent twice.
            PlayerPrefs.SetString ("Jalnodor.Libraries.DarkMatter.Analytics.FirstLaunch", "firstlaunch");
            PlayerPrefs.Save ();

            EventProperties properties = EventProperties.CreateEvent("fl", null, null, null, null);
            _eventManager.AddEvent(properties, EventFlags.CRITICAL);

            // The break marker stops this batch at the first-launch event, so it is not merged
            // into later events in the same request.
            _eventManager.FlushEvents(true);
        }

        private void SendSessionStartEvent(bool launch)
        {
            string subcategory1 = "LAUNCH";
            if (!launch) {
                subcategory1 = "RESUME";
            }
            // The session clock restarts before the start event, so the next session end measures
            // from here.
            EventProperties.ResetSessionLength();

            EventProperties properties = EventProperties.CreateEvent("sess", subcategory1, null, null, null);
            _eventManager.AddEvent(properties, EventFlags.NORMAL);
            _eventManager.FlushEvents(false);
        }

        private void SendSessionEndEvent()
        {
            SendSessionEndEvent(EventProperties.sessionLength);
        }

        private void SendSessionEndEvent(TimeSpan sessionLength)
        {
            // A zero length means no session is running, so nothing is sent; this stops pause and
            // quit from both sending an end event.
            if (sessionLength != TimeSpan.Zero) {
                EventProperties properties = EventProperties.CreateEvent("esess", null, null, null, ((int)sessionLength.TotalSeconds).ToString());
                _eventManager.AddEvent(properties, EventFlags.NORMAL);
                _eventManager.FlushEvents(true);
                // The stored length is deleted only after the end event is queued, so Initialize
                // or resume will not report the same session again.
                EventProperties.DeleteSessionLength();
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents an analytic event in the queue.
    /// </summary>
    public sealed class AnalyticEvent
    {
        /// <summary>
        /// The type.
        /// </summary>
        public AnalyticEventType type;

        /// <summary>
        /// The URL.
        /// </summary>
        public string url;

        /// <summary>
        /// The EventProperties
        /// </summary>
        public EventProperties eventProps;

        /// <summary>
        /// Flags for the event.  Defaults to NORMAL.
        /// </summary>
        public EventFlags eventFlags;

        private AnalyticEvent(AnalyticEventType aType, string aUrl, EventProperties anEventProps, EventFlags flags)
        {
            this.type = aType;
            this.url = aUrl;
            this.eventProps = anEventProps;
            this.eventFlags = flags;
        }

        // Necessary for JSON serialization
        public AnalyticEvent() { }

        /// <summary>
        /// Creates a new break marker for event queuing.
        /// </summary>
        /// <returns>New AnalyticEvent of type BREAK_MARKER.</returns>
        public static AnalyticEvent CreateBreakMarker()
        {
            // Break markers are CRITICAL so overflow trimming takes non-critical events first; a
            // break is removed only when every queued event is critical.
            return new AnalyticEvent(AnalyticEventType.BREAK_MARKER, null, null, EventFlags.CRITICAL);
        }

        /// <summary>
        /// Creates a new analytics event.
        /// </summary>
        /// <returns>New AnalyticEvent of type ANALYTIC.</returns>
        public static AnalyticEvent CreateAnalyticsEvent(string url, EventProperties props, EventFlags flags = EventFlags.NORMAL)
        {
            return new AnalyticEvent(AnalyticEventType.ANALYTIC, url, props, flags);
        }

        /// <summary>
        /// Creates a new freeze marker.  Used to freeze the mid of an event.
        /// </summary>
        /// <returns>New AnalyticEvent of type FREEZE_MARKER.</returns>
        public static AnalyticEvent CreateFreezeMarker()
        {
            // Freeze markers split the events being sent from the events added later; SetJalnodorID
            // and SetTimeDifference stop walking backwards at this marker.
            return new AnalyticEvent(AnalyticEventType.FREEZE_MARKER, null, null, EventFlags.NORMAL);
        }

        // Keeps the default constructor from being stripped.
        [UnityEngine.Scripting.Preserve]
        private AnalyticEvent _PreserveDefaultConstructor()
        {
            // Gives the stripper a direct use of the parameterless constructor, which JSON needs
            // to rebuild queued events.
            return new AnalyticEvent();
        }
    }

    public class AnalyticsUtilities
    {
        public AnalyticsUtilities() {
        }

        public static void InitializeFlurry(string flurryAppKey) {
            // iOS has no call here; Flurry is started from this code only on Android.
            if (Application.platform == RuntimePlatform.IPhonePlayer) {
            } else if(Application.platform == RuntimePlatform.Android) {
                using( 
                    AndroidJavaClass cls = new AndroidJavaClass("com.jalnodor.darkmatter.analytics.AnalyticsUnityPlugin") ) {
                    cls.CallStatic( "initializeFlurry", flurryAppKey);
                }
            }
        }
    }
}
