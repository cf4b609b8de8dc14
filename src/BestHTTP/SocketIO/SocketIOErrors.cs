namespace BestHTTP.SocketIO
{
    /// <summary>
    /// Error codes that can be reported by the server or the plugin.
    /// </summary>
    public enum SocketIOErrors
    {
        /// <summary>
        /// UnknownTransport is pinned to 0 and the rest count up. Keep the order.
        /// </summary>
        UnknownTransport = 0,
        UnknownSid,
        BadHandshakeMethod,
        BadRequest,
        Internal,
        User,
        Custom
    }
}
