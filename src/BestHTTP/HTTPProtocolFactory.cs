/*
 * Lists protocol kinds and a minimal protocol contract: a closed flag plus event handling.
 */
namespace BestHTTP
{
    #region Enums

    public enum SupportedProtocols
    {
        Unknown,
        HTTP,
        WebSocket,
        ServerSentEvents,
    }

    #endregion

    public interface IProtocol
    {
        bool IsClosed { get; }

        void HandleEvents();
    }
}
