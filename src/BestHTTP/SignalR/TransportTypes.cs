namespace BestHTTP.SignalR
{
    /// <summary>
    /// Possible transport types.
    /// </summary>
    public enum TransportTypes
    {
        /// <summary>
        /// WebSocket is 0 here. This is a separate type from the Socket.IO TransportTypes.
        /// </summary>
        WebSocket,
        ServerSentEvents,
        LongPoll
    }
}
