namespace BestHTTP.ServerSentEvents
{
    /// <summary>
    /// The handler returns a bool as its answer to the retry.
    /// </summary>
    public delegate bool OnRetryDelegate(EventSource eventSource);
    public delegate void OnErrorDelegate(EventSource eventSource, string error);

    /// <summary>
    /// Handlers get both the old and the new state, so they can react to specific transitions.
    /// </summary>
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    /// <summary>
    /// Every Message received from the server plays back with this callback.
    /// </summary>
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Event delegate.
    /// </summary>
    public delegate void OnEventDelegate(EventSource eventSource, Message message);

    /// <summary>
    /// Generic event delegate.
    /// </summary>
    public delegate void OnGeneralEventDelegate(EventSource eventSource);
}
