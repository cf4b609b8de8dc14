using System.Collections.Generic;

#if !BESTHTTP_DISABLE_SIGNALR_CORE
using JsonDictionary = System.Collections.Generic.Dictionary<string, object>;
#else
using JsonDictionary = System.Collections.Generic.IDictionary<string, object>;
#endif

namespace BestHTTP.SignalR
{
    /// <summary>
    /// Possible states of the Connection.
    /// </summary>
    public enum ConnectionStates
    {
        /// <summary>
        /// Initial state. The user created the connection object, but didn't start it.
        /// </summary>
        Initial,

        /// <summary>
        /// If the connection should to authenticate registered IAuthenticationProviders the exchange is in this state while the authentication is on-going.
        /// </summary>
        Authenticating,

        /// <summary>
        /// Negotiation with the server is in progress.
        /// </summary>
        Negotiating,

        /// <summary>
        /// Connecting to the server is in progress.
        /// </summary>
        Connecting,

        /// <summary>
        /// Connected to the server and can talk to through the transport.
        /// </summary>
        Connected,

        /// <summary>
        /// Trying to reconnect to the server.
        /// </summary>
        Reconnecting,

        /// <summary>
        /// Connection is closed, started start can be called again to reconnect.
        /// </summary>
        Closed
    }
}
