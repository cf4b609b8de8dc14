namespace BestHTTP.SignalR
{
    /// <summary>
    /// Request types, an instance of this enum will be sent to the OnPrepareRequest callback, so more requests can be adjusted in one place.
    /// </summary>
    public enum RequestTypes
    {
        /// <summary>
        /// Negotiate is 0 and the default.
        /// </summary>
        Negotiate,
        Connect,
        Start,
        Poll,
        Send,
        Reconnect,
        Abort,
        Ping
    }
}
