namespace BestHTTP.SignalR.Messages
{
    /// <summary>
    /// Interface of the messages that can arrive from the server.
    /// </summary>
    public interface IServerMessage
    {
        MessageTypes Type { get; }

        /// <summary>
        /// Parse receives the already decoded object, not raw text.
        /// </summary>
        void Parse(object data);
    }

    /// <summary>
    /// Interface of the messages that belong to a hub invocation.
    /// </summary>
    public interface IHubMessage
    {
        /// <summary>
        /// A ulong, the same type as the ids checked by IHub.HasSentMessageId.
        /// </summary>
        ulong InvocationId { get; }
    }
}
