using System.Collections.Generic;
using BestHTTP.SignalR.Authentication;
using BestHTTP.Extensions;
using BestHTTP.SignalR.Messages;
using BestHTTP.SignalR.JsonEncoders;

#if !BESTHTTP_DISABLE_SIGNALR_CORE
using JsonDictionary = System.Collections.Generic.Dictionary<string, object>;
#else
using JsonDictionary = System.Collections.Generic.IDictionary<string, object>;
#endif

namespace BestHTTP.SignalR.Hubs
{
    /// <summary>
    /// This Interface defines all minimally required functions and properties by a Hub used by the HubProxy object.
    /// </summary>
    public interface IHub
    {
        Connection Connection { get; set; }

        /// <summary>
        /// Called when a ClientMessage is sent by the HubProxy.
        /// </summary>
        bool Call(ClientMessage msg);

        /// <summary>
        /// Called when a MethodCallMessage arrives from the server.
        /// </summary>
        void OnMethod(MethodCallMessage msg);

        /// <summary>
        /// Indicates whether the hub has sent a ClientMessage with the given id.
        /// </summary>
        bool HasSentMessageId(ulong id);

        /// <summary>
        /// Called when a message arrived for this hub from the server.
        /// </summary>
        void OnMessage(IServerMessage msg);

        /// <summary>
        /// Called when the Hub has to stop its operations.
        /// </summary>
        void Close();
    }
}
