namespace BestHTTP.SignalR
{
    /// <summary>
    /// Delegate for the Connection object's OnStateChanged event.
    /// </summary>
    public delegate void OnStateChanged(Connection connection, ConnectionStates oldState, ConnectionStates newState);

    /// <summary>
    /// Delegate for the Connection object's OnNonHubMessage event.
    /// </summary>
    public delegate void OnNonHubMessageDelegate(Connection connection, object data);

    /// <summary>
    /// Delegate for the Connection object's OnError event.
    /// </summary>
    public delegate void OnErrorDelegate(Connection connection, string error);

    /// <summary>
    /// Delegate for the Connection object's OnPrapareRequest event.
    /// </summary>
    public delegate void OnPrepareRequestDelegate(Connection connection, HTTPRequest req, RequestTypes type);

    /// <summary>
    /// Delegate for the Connection object's OnConnected event.
    /// </summary>
    public delegate void OnConnectedDelegate(Connection connection);

    /// <summary>
    /// Delegate for the Connection object's OnClosed event.
    /// </summary>
    public delegate void OnClosedDelegate(Connection connection);
}
