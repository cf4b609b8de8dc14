/*
 * Two transport kinds for this client: Polling and WebSocket.
 */
namespace BestHTTP.SocketIO.Transports
{
    public enum TransportTypes
    {
        Polling,
        WebSocket,
    }
}
