/*
 * Holds events that could not be sent yet. EventCacheModel pairs an event name with its parameter
 * dictionary, and ICacheEvent is a base class that keeps a list of them for subclasses to fill and
 * clear.
 */
using System.Collections.Generic;

namespace LanvaTia.App.Core.Analytic
{
    public class EventCacheModel
    {
        private string _eventName;
        private Dictionary<string, object> _eventData;

        public EventCacheModel(string eventName, Dictionary<string, object> eventData)
        {
            _eventName = eventName;
            // The dictionary reference is kept as given, not copied, and may be null.
            _eventData = eventData;
        }

        public string EventName
        {
            get { return _eventName; }
        }

        public Dictionary<string, object> EventData
        {
            get { return _eventData; }
        }
    }

    public class ICacheEvent
    {
        protected List<EventCacheModel> _listCacheModel = new List<EventCacheModel>();

        public ICacheEvent()
        {
        }

        public void AddCacheEvent(EventCacheModel cacheModel)
        {
            // Duplicates are kept, and entries stay in insertion order until ClearCache.
            _listCacheModel.Add(cacheModel);
        }

        public void ClearCache()
        {
            _listCacheModel.Clear();
        }
    }
}
