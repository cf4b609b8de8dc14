#if UNITY_WEBGL && !UNITY_EDITOR
using JsonDictionary = System.Collections.Generic.IDictionary<string, object>;
#else
using JsonDictionary = System.Collections.Generic.Dictionary<string, object>;
#endif

namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// http://www.w3.org/TR/2012/WD-eventsource-20120426/#states
    /// </summary>
    public enum States
    {
        Initial,

        /// <summary>
        /// The (re)connection is in progress
        /// </summary>
        Connecting,

        /// <summary>
        /// The connection is successfully open.
        /// </summary>
        Open,

        /// <summary>
        /// Attempting to reconnect.
        /// </summary>
        Retrying,

        /// <summary>
        /// The connection is in closing state.
        /// </summary>
        Closing,

        /// <summary>
        /// The connection is permanently closed.
        /// </summary>
        Closed
    }
}
