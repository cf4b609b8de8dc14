namespace BestHTTP.SignalR
{
    /// <summary>
    /// Supported message types that can came from the server.
    /// </summary>
    public enum MessageTypes
    {
        /// <summary>
        /// KeepAlive is 0 and the default.
        /// </summary>
        KeepAlive,
        Data,
        Multiple,
        Result,
        Failure,
        MethodCall,
        Progress
    }
}
