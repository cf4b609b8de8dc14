namespace BestHTTP.SignalR.Authentication
{
    /// <summary>
    /// Delegate prototype for the OnAuthenticationSucceded event.
    /// </summary>
    public delegate void OnAuthenticationSuccededDelegate(IAuthenticationProvider provider);

    /// <summary>
    /// Delegate prototype for the OnAuthenticationFailed event.
    /// </summary>
    public delegate void OnAuthenticationFailedDelegate(IAuthenticationProvider provider, string reason);
}
