namespace BestHTTP.SignalR.Transports
{
    /// <summary>
    /// Delegate for the Connection object's OnStateChange event.
    /// </summary>
    public delegate void OnTransportStateChangedDelegate(TransportBase transport, TransportStates oldState, TransportStates newState);
}
