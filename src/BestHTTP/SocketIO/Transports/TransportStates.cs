namespace BestHTTP.SocketIO.Transports
{
    /// <summary>
    /// Possible states of a transport.
    /// </summary>
    public enum TransportStates
    {
        /// <summary>
        /// Connecting is 0 and the default.
        /// </summary>
        Connecting,
        Opening,
        Open,
        Closed,
        Paused
    }
}
