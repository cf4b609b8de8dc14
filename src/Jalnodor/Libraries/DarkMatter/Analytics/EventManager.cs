namespace Jalnodor.Libraries.DarkMatter.Analytics
{
    using UnityEngine;
    using System.Text;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    
    using Jalnodor.Libraries.DarkMatter.Nucleus;
    using TimeProvider = Jalnodor.Libraries.DarkMatter.Nucleus.TimeProvider;
    using TinyJSON;
    /// <summary>
    /// Manager for constructing and dispatching analytics events to a server.
    /// </summary>
    public class EventManager
    {
        #region Constants

        /// <summary>
        /// Private fields are encoded and nulls are omitted; the saved queue and the request
        /// payload both rely on these options.
        /// </summary>
        private const EncoderOptions ENCODER_OPTIONS = EncoderOptions.NoAttributes | EncoderOptions.HideNulls | EncoderOptions.DisableProperties | EncoderOptions.EncodePrivateFields;

        /// <summary>
        /// Default value for the maximum event queue size.
        /// </summary>
        private const int MAX_QUEUE_SIZE_DEFAULT = 255;

        /// <summary>
        /// The maximum queue size before events are deleted (old ones at first, then new ones).
        /// </summary>
        private static int MAX_QUEUE_SIZE = 0;

        /// <summary>
        /// Conditional above chars of JSON to warn about unreasonably long JSON payload.
        /// </summary>
        private const int VERY_LARGE_JSON_SIZE = 1000;

        /// <summary>
        /// Default number of events to trigger a send.
        /// </summary>
        private const int NUM_EVENTS_TO_TRIGGER_FLUSH_DEFAULT = 2;

        /// <summary>
        /// The number of events to trigger a send.
        /// </summary>
        private static int NUM_EVENTS_TO_TRIGGER_FLUSH = 0;

        /// <summary>
        /// Default maximum number of events to send at once.
        /// </summary>
        private const int MAX_NUM_EVENTS_TO_SEND_DEFAULT = 5;

        /// <summary>
        /// The maximum number of events to send at once.
        /// </summary>
        private static int MAX_NUM_EVENTS_TO_SEND = 0;

        /// <summary>
        /// Default Time in seconds to send events after the first in the queue has been created.
        /// </summary>
        private const int TIME_INTERVAL_TO_TRIGGER_FLUSH_DEFAULT = 300;

        /// <summary>
        /// Time in seconds to send events after the first in the queue has been created.
        /// </summary>
        private static int TIME_INTERVAL_TO_TRIGGER_FLUSH = 0;

        /// <summary>
        /// Default Time in seconds to send events to delay exponent in exponential backoff.
        /// </summary>
        private const int EXPONENTIAL_BACKOFF_TIMESLOT_DEFAULT = 10;

        /// <summary>
        /// The time in seconds to send events to delay exponent in exponential backoff.
        /// </summary>
        private static int EXPONENTIAL_BACKOFF_TIMESLOT = 0;

        /// <summary>
        /// Key to save the queue in.
        /// </summary>
        private const string SAVED_QUEUE_KEY = "Jalnodor.Libraries.DarkMatter.Analytics.PendingEvents";

        /// <summary>
        /// Key to save the queue version in.
        /// </summary>
        private const string SAVED_QUEUE_VERSION_KEY = "Jalnodor.Libraries.DarkMatter.Analytics.PendingEvents.Version";

        /// <summary>
        /// Last version of the library that broke queue format.
        /// </summary>
        private static Version LAST_BREAKING_CHANGES_INTRODUCED = new Version("2.0.0.0");

        /// <summary>
        /// Default minimum server-to-local delta. Anything above this value and we send a correction event.
        /// </summary>
        private const int SERVER_TO_LOCAL_TIME_DIFFERENCE_MINIMUM_DEFAULT = 900;   // 900s -> 15m

        /// <summary>
        /// Minimum server-to-local delta. Anything above this value and we send a correction event.
        /// </summary>
        private static int SERVER_TO_LOCAL_TIME_DIFFERENCE_MINIMUM = 0;
        #endregion

        #region Analytics Event Handling

        /// <summary>
        /// Enable or disable event tracking.  If false, the queue will be cleared.
        /// </summary>
        /// <value><c>true</c> if tracking events; otherwise, <c>false</c>.</value>
        public bool trackingEvents { 
            get {
                return _trackingEvents;
            }

            set {
                // Only a change from true to false clears the queue, deletes the saved copy and
                // blocks sending; turning tracking back on restores none of this.
                if (_trackingEvents && !value) {
                    pendingEvents.Clear();
                    ClearSave();
                    AnalyticsAPI.Instance.canSendEvents = false;
                }
                _trackingEvents = value;
            }
        }

        private bool _trackingEvents = true;

        /// <summary>
        /// The default URL to send analytic events.
        /// </summary>
        private const string ANALYTICS_URL_DEFAULT = "https://analytics.example/v2/collect.php";

        /// <summary>
        /// The URL to send analytic events
        /// </summary>
        private string analyticsURL;

        /// <summary>
        /// The pending analytic events to be sent.
        /// </summary>
        private List<AnalyticEvent> pendingEvents;

        /// <summary>
        /// Boolean value determining if the API is currently sending analytics events.
        /// </summary>
        private bool flushing;

        /// <summary>
        /// Time span of when the events were last sent.
        /// </summary>
        private DateTime? timeOfLastFlush;

        /// <summary>
        /// Next time the events will be sent.
        /// </summary>
        private DateTime? timeOfNextFlush;

        /// <summary>
        /// The number of network failures that have occurred - used for exponential backoff
        /// </summary>
        private int networkFailures;

        /// <summary>
        /// Value determining wether we log verbosely (true) or not (false)
        /// </summary>
        private bool verboseLogging;

        /// <summary>
        /// Value determining if the queue is dirty and needs to be saved.
        /// </summary>
        private bool dirty;
        #endregion

        #region Event Filtering
        /// <summary>
        /// List of events to filter.
        /// </summary>
        private List<string> eventExcludes;
        #endregion

        #region Delegates
        /// <summary>
        /// Start the specified coroutine.
        /// </summary>
        private Func<IEnumerator, Coroutine> StartCoroutine;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EventManager"/> class.
        /// </summary>
        public EventManager()
        {
            //Initialize the event list.
            LoadQueue();
        }

        /// <summary>
        /// Loads configuration from a manifest.
        /// </summary>
        public void Initialize(Func<IEnumerator, Coroutine> coroutine, bool logVerbosely = false)
        {
            // Verbose Logging?
            verboseLogging = logVerbosely;

            // Delegates
            this.StartCoroutine = coroutine;

            // Runs once with no error, so the limits below stay 0 until this call. With
            // MAX_QUEUE_SIZE 0, AddEvent refuses every event.
            UpdateValuesFromManifest(Manifest.Instance, false, null, false);
        }

        public bool AddEvent(AnalyticEvent e) {

            // Surreptitiously cut out here if we're not intended to sent events.
            if (!trackingEvents) {
                return false;
            }

            bool success = true;

            // Remove old replace-able event
            if ((e.eventFlags & EventFlags.REPLACEABLE) == EventFlags.REPLACEABLE) {
                // Only one REPLACEABLE event per type and URL is kept; the newer event replaces
                // the older.
                pendingEvents.RemoveAll
                ( old => 
                 ( old.type == e.type && old.url == e.url && (old.eventFlags & EventFlags.REPLACEABLE) == EventFlags.REPLACEABLE)
                );
            }
            
            // Make sure we have space to add the new event
            while ( pendingEvents.Count >= MAX_QUEUE_SIZE && MAX_QUEUE_SIZE > 0 )
            {
                AnalyticEvent oldEventToRemove = null;
                // Find a non-critical event to remove
                foreach ( AnalyticEvent old in pendingEvents )
                {
                    // The oldest non-critical event is dropped first; critical events go only when
                    // every queued event is critical.
                    if ( (old.eventFlags & EventFlags.CRITICAL ) != EventFlags.CRITICAL )
                    {
                        oldEventToRemove = old;
                        break;
                    }
                }

                // If all events are critical, remove the oldest.
                if ( oldEventToRemove == null )
                {
                    oldEventToRemove = pendingEvents[0];
                }

                if (verboseLogging) {
                    LogService.LogWarning("DarkMatter.Analytics.EventManager:: Max event queue size reached, tossing event: " + oldEventToRemove.type 
                                          + ( oldEventToRemove.type == AnalyticEventType.ANALYTIC ? " n: " + oldEventToRemove.eventProps.Name : String.Empty ) + "\n"
                                          + oldEventToRemove.eventProps);
                }
                pendingEvents.Remove(oldEventToRemove);
            }
            
            if (pendingEvents.Count < MAX_QUEUE_SIZE) 
            {
                //Enqueue the event for sending.
                if (verboseLogging) {
                    LogService.Log("DarkMatter.Analytics.EventManager:: Adding event: " + e.type 
                                   + ( e.type == AnalyticEventType.ANALYTIC ? " n: " + e.eventProps.Name : String.Empty )+ "\n" 
                                   + e.eventProps);
                }
                pendingEvents.Add(e);
                // Writing is deferred to LateUpdate, so several adds in one frame cause one save.
                SaveQueueLater();
            } else {
                success = false; // Unable to add the event to the queue.
            }

            return success;
        }

        /// <summary>
        /// Adds an event to the queue from specifics.
        /// </summary>
        public bool AddEvent(EventProperties eventProps, EventFlags eventFlags = EventFlags.NORMAL) {

            // Surreptitiously cut out here if we're not intended to sent events.
            if (!trackingEvents) {
                return false;
            }
            bool success = false;

            // Make sure the event isn't garbage
            if (IsEventValid(eventProps))
            {
                //Enqueue the event for sending.
                AddEvent(AnalyticEvent.CreateAnalyticsEvent(analyticsURL, eventProps, eventFlags));
                success = true;
            }
            else if (verboseLogging)
            {
                LogService.Log("DarkMatter.Analytics.EventManager:: Event is invalid, tossing new event.");
            }

            return success;
        }

        /// <summary>
        /// Request events to be flushed.
        /// </summary>
        /// For Exponential backoff requests a value will be constructed a value and stored in this.timeOfNextFlush
        /// if the API is unable to immediately send events. It is the responsibility of the API to periodically check the
        /// value of this.timeOfNextFlush.
        public void FlushEvents(bool addBreak = false)
        {
            if (addBreak) {
                AddEvent(AnalyticEvent.CreateBreakMarker());
            }

            // Queueing the break still happens when sending is disabled; only the network send is
            // skipped.
            if (pendingEvents.Count > 0 && AnalyticsAPI.Instance.canSendEvents)
            {
                if (!flushing)
                {
                    // No send starts until a manifest exists and a coroutine runner is set; the
                    // events stay queued and Update tries again later.
                    if (Manifest.Instance.hasManifest && this.StartCoroutine != null)
                    {
                        flushing = true;
                        timeOfNextFlush = null;
                        timeOfLastFlush = TimeProvider.Current.UtcNow;
                        this.StartCoroutine.Invoke(FlushEventsRoutine());
                    }
                }
                else
                {
                    // While a send is running, this requests another flush as soon as the current
                    // one finishes and the time check in Update passes.
                    timeOfNextFlush = TimeProvider.Current.UtcNow;
                }
            }
        }

        /// <summary>
        /// Called every frame (update loop) to handle pending analytics events.
        /// </summary>
        public void Update()
        {
            bool flushNow = false;
            
            // Flush Events!
            if (pendingEvents.Count > 0 && !flushing)
            {
                if (timeOfNextFlush.HasValue) 
                {
                    // A pending backoff time overrides both the count and interval triggers until
                    // it has passed.
                    if (TimeProvider.Current.UtcNow > timeOfNextFlush)
                    {
                        flushNow = true;
                    }
                }
                else if (pendingEvents.Count >= NUM_EVENTS_TO_TRIGGER_FLUSH ||
                         (timeOfLastFlush.HasValue && TimeProvider.Current.UtcNow > timeOfLastFlush.Value.AddSeconds(TIME_INTERVAL_TO_TRIGGER_FLUSH)) ) 
                {
                    flushNow = true;
                }
            }
            
            if (flushNow)
            {
                FlushEvents(false);
            }
        }

        public void LateUpdate() {
            if (dirty) {
                SaveQueueNow();
            }
        }

        public void SaveQueueLater() {
            dirty = true;
        }

        public void SaveQueueNow() {
            if (trackingEvents) {
                // DISPOSABLE events are never written, so they do not survive a restart.
                var savable = pendingEvents.FindAll(me => !((me.eventFlags & EventFlags.DISPOSABLE) == EventFlags.DISPOSABLE));

                PlayerPrefs.SetString(SAVED_QUEUE_KEY, JSON.Dump(savable, ENCODER_OPTIONS));
                // The stored version must be at least LAST_BREAKING_CHANGES_INTRODUCED, or
                // LoadQueue discards the saved queue.
                PlayerPrefs.SetString (SAVED_QUEUE_VERSION_KEY, "4.2.0.0");
            }
            // The dirty flag is cleared even when tracking is off, so LateUpdate stops trying to
            // save.
            dirty = false;
        }

        /// <summary>
        /// Coroutine for sending events to the server
        /// </summary>
        private IEnumerator FlushEventsRoutine()
        {
            // Gather events
            var eventsToSend = new List<AnalyticEvent>();
            bool flushAgain = false;

            // Break Marker
            AnalyticEvent breakMarker = null;
            // First event to determine how to handle batch
            AnalyticEvent firstEvent = null;

            // Freeze marker
            AnalyticEvent freezeMarker = null;
            int freezeLoc = 0;

            // Get common events
            foreach (AnalyticEvent e in pendingEvents)
            {
                if (firstEvent == null) {
                    firstEvent = e;
                }

                // We've hit a break! Don't grab any more events
                if (e.type == AnalyticEventType.BREAK_MARKER) {
                    flushAgain = true;
                    breakMarker = e;
                    break;
                }

                // Found the freeze marker, stop here.
                if (e.type == AnalyticEventType.FREEZE_MARKER) {
                    flushAgain = true;
                    freezeMarker = e;
                    break;
                }

                // Different type than previous, stop here
                if (firstEvent.type != e.type || firstEvent.url != e.url) {
                    flushAgain = true;
                    break;
                }

                // Too many events!
                if (eventsToSend.Count >= MAX_NUM_EVENTS_TO_SEND) {
                    flushAgain = true;
                    break;
                }

                eventsToSend.Add(e);
                // freezeLoc is the index just after the batch, so a freeze marker placed there
                // separates the events in flight from the events added during the send.
                freezeLoc++;
            }

            WWW web = null;
            string eventDetails = null;

            // firstEvent is never null here, because FlushEvents starts this routine only when the
            // queue holds events.
            if (firstEvent.type == AnalyticEventType.ANALYTIC) {
                // Create the analytic events payload

                var analyticEvents = new List<EventProperties>();
                // Grab the eventProps
                eventsToSend.ForEach ( me => {
                    analyticEvents.Add (me.eventProps);
                });
                var postData = constructRequestData(analyticEvents);

                string postDictString = JSON.Dump (postData, ENCODER_OPTIONS);
                // The payload is ASCII-encoded, so any non-ASCII characters in event fields are
                // not sent as written.
                byte[] postDataBytes = Encoding.ASCII.GetBytes(postDictString);

                var headers = new Dictionary<string,string>();
                headers.Add("Content-Type", "application/json");
                headers.Add("Content-Length", postDataBytes.Length.ToString());

                var fullUrl = firstEvent.url == null ? analyticsURL : firstEvent.url;

                web = new WWW(fullUrl, postDataBytes, headers);
                eventDetails = postDictString;

                // An existing freeze marker is reused when it ends the batch, so repeated flushes
                // do not add more markers.
                if (freezeMarker == null) {
                    freezeMarker = AnalyticEvent.CreateFreezeMarker();
                    pendingEvents.Insert(freezeLoc, freezeMarker);
                    SaveQueueLater();
                }
            } else if (firstEvent.type == AnalyticEventType.BREAK_MARKER || firstEvent.type == AnalyticEventType.FREEZE_MARKER) {
                // First event in the queue is a marker; drop it and continue.
                pendingEvents.Remove(firstEvent);
                SaveQueueLater();
                FlushEvents(false);
            }

            if (web != null) 
            {
                // Failed or rejected sends leave the batch and its markers in the queue, so those
                // events are retried after the backoff.
                yield return web;

                if (web != null) {
                    //Handle Response
                    if (!String.IsNullOrEmpty(web.error))
                    {
                        LogService.LogError("DarkMatter.Analytics.EventManager:: Unable to post event: " + web.error + "\n" + firstEvent.type + "\n" + firstEvent.url + "\n" + eventDetails);
                        networkFailures++;

                        // Determine a date time for exponential backoff.
                        this.timeOfNextFlush = TimeProvider.Current.UtcNow.AddSeconds((Math.Pow(2, networkFailures) - 1) * EXPONENTIAL_BACKOFF_TIMESLOT);

                    }
                    else
                    {
                        //Remove the events because the server successfully handled them
                        string response = web.text.Trim();
                        bool responseGood = handleResponse (eventsToSend, response);
                        if (responseGood) {
                            if (verboseLogging) {
                                string events = String.Empty;
                                if (firstEvent.type == AnalyticEventType.ANALYTIC) {
                                    StringBuilder b = new StringBuilder();
                                    foreach (AnalyticEvent e in eventsToSend) {
                                        b.AppendFormat(e.eventProps.Name + ", ");
                                    }
                                    // Cuts off the trailing ", ".
                                    events = " n: " + b.ToString(0, b.Length - 2);
                                }
                                LogService.Log("DarkMatter.Analytics.EventManager:: Successfully sent event.\n" + firstEvent.type + events + "\n" + eventDetails + "\n Response:\n" + response);
                            }
                            // Removal matches the sent objects themselves; events added while the
                            // request was in flight stay queued.
                            pendingEvents.RemoveAll(me => eventsToSend.Contains(me));
                            if (breakMarker != null)
                            {
                                pendingEvents.Remove(breakMarker);
                            }
                            if (freezeMarker != null)
                            {
                                pendingEvents.Remove(freezeMarker);
                            }
                            SaveQueueLater();

                            networkFailures = 0;
                            if (flushAgain)
                            {
                                FlushEvents(false);
                            }

                        } else {
                            // responseGood == false
                            LogService.LogError("DarkMatter.Analytics.EventManager:: Unable to handle response: " + response + "\nEvent Type: " + firstEvent.type + "\n" + firstEvent.url + "\n" + eventDetails);
                            networkFailures++;
                            this.timeOfNextFlush = TimeProvider.Current.UtcNow.AddSeconds((Math.Pow(2, networkFailures) - 1) * EXPONENTIAL_BACKOFF_TIMESLOT);
                        }
                    }
                }
            }

            // Cleared last, so calls to FlushEvents made inside this routine only set
            // timeOfNextFlush, and Update starts the next send.
            flushing = false;
        }

        /// <summary>
        /// Determines if an event is valid.
        /// </summary>
        /// <returns><c>true</c>, if event valid, <c>false</c> if not.</returns>
        /// <param name="eventProps">Event properties.</param>
        private bool IsEventValid(EventProperties eventProps)
        {
            var retVal = true;

            if (eventExcludes != null && eventExcludes.Contains (eventProps.Name)) {
                retVal = false;
                if (verboseLogging) {
                    LogService.Log("DarkMatter.Analytics.EventManager:: Filtering event: " + eventProps.Name);
                }
            } else if (Debug.isDebugBuild) {
                // The event is encoded only in debug builds, to check its size; release builds
                // never do this.
                string json = JSON.Dump (eventProps, ENCODER_OPTIONS);
                if (json.Length > VERY_LARGE_JSON_SIZE) {
                    LogService.LogWarning("DarkMatter.Analytics.EventManager:: Event JSON is really long!\n" + json);
                }
            }

            return retVal;
        }

        private Dictionary<string, object> constructRequestData(List<EventProperties> events) 
        {
            if (events == null || events.Count < 1) {
                return null;
            }

            // Take the user info from the last event
            var user = events [events.Count - 1].GetUserData ();

            // Add all events (jsonized) to list
            var eventList = new List<Dictionary<string, object>> ();
            foreach (EventProperties eProps in events) {
                string evtDump = JSON.Dump (eProps, ENCODER_OPTIONS);
                // Omit user data keys
                Dictionary<string, object> d = JSON.Load(evtDump).Make<Dictionary<string, object>>();
                foreach (string key in user.Keys) {
                    d.Remove(key);
                }
                eventList.Add (d);
            }

            // Construct object / dict for whole request
            var request = new Dictionary<string, object> () { 
                { "token", DarkMatter.Instance.gameToken }, 
                { "user", user }, 
                { "events", eventList } 
            };

            return request;
        }

        /// <summary>
        /// Handles response data from the server.
        /// </summary>
        /// <returns><c>true</c>, if the response from the server was correct and successsfully handled.
        /// <c>false</c> if there was an error handling the response.</returns>
        /// <param name="eventsSent">Events that were sent.</param>
        /// <param name="response">Response data.</param>
        private bool handleResponse(List<AnalyticEvent> eventsSent, string response)
        {
            bool wasHandled = true;

            foreach (AnalyticEvent e in eventsSent) 
            {
                // The response text is parsed again for each event in the batch.
                ProxyObject responseObj = null;
                if (!String.IsNullOrEmpty(response)) {
                    responseObj = JSON.Load(response) as ProxyObject;
                }
                // Some events don't have the mid because they are sent too soon
                if (e.type == AnalyticEventType.ANALYTIC && String.IsNullOrEmpty(e.eventProps.JalnodorID) && String.IsNullOrEmpty (DarkMatter.Instance.jalnodorID))
                {
                    // Get the mid
                    if (responseObj != null && responseObj.ContainsKey ("jalnodor_id")) 
                    {
                        SetJalnodorID ((string)(responseObj ["jalnodor_id"]));
                    } else 
                    {
                        LogService.LogError ("DarkMatter.Analytics.EventManager:: Detected analytic events with no mid!");
                        wasHandled = false;
                        break;
                    }
                }
            }
            return wasHandled;
        }

        private void SetJalnodorID(string magID) {
            DarkMatter.Instance.jalnodorID = magID;
            // The walk goes backwards from the newest event to the freeze marker, so only events
            // queued after the batch get the ID; the batch itself is not changed.
            for (int i = pendingEvents.Count - 1; i >= 0; i--)
            {
                var evt = pendingEvents[i];

                // Break at the freeze
                if (evt.type == AnalyticEventType.FREEZE_MARKER) {
                    break;
                }

                // Set the mid on all analytic events (so events that are created prior to obtaining the magicID)
                // will update themselves.
                if (evt.type == AnalyticEventType.ANALYTIC)
                {
                    evt.eventProps.JalnodorID = magID;
                }
            }
        }

        /// <summary>
        /// Sets the time difference.
        /// </summary>
        /// <param name="newDiff">Time difference.</param>
        private void SetTimeDifference(TimeSpan newDiff) {
            var delta = newDiff - EventProperties.getTimeDifference();

            if (delta != TimeSpan.Zero) {
                // A _td event is queued for every change in the offset, even a change below the
                // correction threshold.
                AnalyticsAPI.Instance.SendAnalyticsEvent("_td", 
                                                     null, 
                                                     null, 
                                                     null, 
                                                     newDiff.TotalSeconds.ToString("0.00"),
                                                         EventProperties.getTimeDifference().TotalSeconds.ToString("0.00"), 
                                                         delta.TotalSeconds.ToString("0.00")
                                                        );

                // Below the threshold the stored offset is not updated, so small drifts are
                // measured against the old value each time.
                if (Math.Abs (delta.TotalSeconds) >= SERVER_TO_LOCAL_TIME_DIFFERENCE_MINIMUM) 
                {
                    // Adjust events
                    for (int i = pendingEvents.Count - 1; i >= 0; i--)
                    {
                        var evt = pendingEvents[i];
                        
                        // Break at the freeze
                        if (evt.type == AnalyticEventType.FREEZE_MARKER) {
                            break;
                        }

                        if (evt.type == AnalyticEventType.ANALYTIC)
                        {
                            // Timestamps are whole Unix seconds stored as strings; long.Parse
                            // throws if a stored value is not numeric.
                            evt.eventProps.Timestamp = DateTimeEx.ToUTCUnixTimestamp(DateTimeEx.FromUTCUnixTimestamp(long.Parse(evt.eventProps.Timestamp)).Add(delta)).ToString();
                        }
                    }

                    // Stored only after the queued events have been shifted, so new events use the
                    // new offset and none is shifted twice.
                    EventProperties.setTimeDifference(newDiff);
                }
            }
        }

        /// <summary>
        /// Updates configuration values from the manifest.
        /// </summary>
        private void UpdateValuesFromManifest(IManifest manifest, bool error, string errorReason, bool manifestChanged)
        {
            if (!error) 
            {
                // Do not track events if we're not enabled
                var enabled = manifest.GetValue<bool> (true, "analytics", "enabled");
                if (!enabled) {
                    // Disabling through this setter also clears the queue and blocks sending.
                    trackingEvents = false;
                } else {
                    MAX_QUEUE_SIZE = manifest.GetValue<int>(MAX_QUEUE_SIZE_DEFAULT, "analytics", "maxqueuesize");
                    NUM_EVENTS_TO_TRIGGER_FLUSH = manifest.GetValue<int>(NUM_EVENTS_TO_TRIGGER_FLUSH_DEFAULT, "analytics", "numeventstriggerflush");
                    MAX_NUM_EVENTS_TO_SEND = manifest.GetValue<int>(MAX_NUM_EVENTS_TO_SEND_DEFAULT, "analytics", "maxnumeventstosend");
                    TIME_INTERVAL_TO_TRIGGER_FLUSH = manifest.GetValue<int>(TIME_INTERVAL_TO_TRIGGER_FLUSH_DEFAULT, "analytics", "flushtimeinterval");
                    EXPONENTIAL_BACKOFF_TIMESLOT = manifest.GetValue<int>(EXPONENTIAL_BACKOFF_TIMESLOT_DEFAULT, "analytics", "expbackoffts");
                    SERVER_TO_LOCAL_TIME_DIFFERENCE_MINIMUM = manifest.GetValue<int> (SERVER_TO_LOCAL_TIME_DIFFERENCE_MINIMUM_DEFAULT, "analytics", "timediffmin");

                    analyticsURL = manifest.GetValue<string>(ANALYTICS_URL_DEFAULT, "analytics", "analyticsurl");


                    // Event filtering based on manifest
                    eventExcludes = manifest.GetValue<List<String>> (null, "analytics", "eventfilters", "excludes");
                    bool filterOldEvents = manifest.GetValue<bool>(false, "analytics", "eventfilters", "filteroldevents");
                    if (filterOldEvents) {
                         // Removes excluded events that were queued before these filters were
                         // loaded.
                         FilterEventQueue();
                    }

                    // server time diff
                    // Determine time difference between server response and current time.
                    if (manifest.currentServerTimestamp.HasValue) {
                        // Positive when the server clock is ahead of the device.
                        TimeSpan newDiff = manifest.currentServerTimestamp.Value - TimeProvider.Current.UtcNow;
                        SetTimeDifference (newDiff);
                    }
                }
            }
        }
        /// <summary>
        /// Remove events from the queue that are supposed to be filtered but were not stopped because 
        /// the manifest wasn't loaded in time.
        /// </summary>
        private void FilterEventQueue () {
            if (eventExcludes != null && eventExcludes.Count > 0) {
                // Get rid of the analytics that snuck in while the manifest was loading.
                pendingEvents.RemoveAll(
                    me => ( me.type == AnalyticEventType.ANALYTIC && me.eventProps != null && eventExcludes.Contains (me.eventProps.Name) ) 
                );
            }
        }

        private void LoadQueue () {
            Version savedVersion = null;
            String key = null;
            if (PlayerPrefs.HasKey (SAVED_QUEUE_VERSION_KEY)) {
                savedVersion = new Version(PlayerPrefs.GetString(SAVED_QUEUE_VERSION_KEY));
                key = SAVED_QUEUE_KEY;
            }

            // A queue saved before the breaking version, or with no version key, is discarded
            // without being read.
            if (savedVersion != null && savedVersion >= LAST_BREAKING_CHANGES_INTRODUCED && PlayerPrefs.HasKey (key)) 
            {
                ProxyArray saved = JSON.Load (PlayerPrefs.GetString (key)) as ProxyArray;
                // If the stored text is not a JSON array, saved is null and this call throws.
                pendingEvents = saved.Make<List<AnalyticEvent>> ();
            } else {
                pendingEvents = new List<AnalyticEvent> ();
            }
            if (pendingEvents == null) {
                LogService.LogError("DarkMatter.Analytics.EventManager: Failed to load event queue!");
                pendingEvents = new List<AnalyticEvent> ();
            }
        }

        private void ClearSave() {
            PlayerPrefs.DeleteKey (SAVED_QUEUE_KEY);
            PlayerPrefs.DeleteKey (SAVED_QUEUE_VERSION_KEY);
        }

        /// <summary>
        /// Registers the queued enum types with TinyJSON for AOT platforms.
        /// </summary>
        [UnityEngine.Scripting.Preserve]
        void _AdditionalAOTSupportForTinyJSON() {
            // Enum types are registered for TinyJSON so queued flags and types can be read back on
            // AOT platforms.
            JSON.SupportTypeForAOT<AnalyticEventType>();
            JSON.SupportTypeForAOT<EventFlags>();
        }
    }
}
