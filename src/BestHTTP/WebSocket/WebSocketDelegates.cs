using BestHTTP.WebSocket.Frames;

namespace BestHTTP.WebSocket
{
    /// <summary>
    /// Delegate for the WebSocket's OnOpen event. The first parameter is the WebSocket object.
    /// </summary>
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    /// <summary>
    /// Delegate for the WebSocket's OnMessage event. The first parameter is the WebSocket object. The seconds one is the defragmented Text messages.s
    /// </summary>
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    /// <summary>
    /// Delegate for the WebSocket's OnBinary event. The first parameter is the WebSocket object. The second one is the defragmented message.
    /// </summary>
    public delegate void OnWebSocketBinaryDelegate(WebSocket webSocket, byte[] data);

    /// <summary>
    /// Delegate for the WebSocket's IncompleteFrame event when a control frame arrives fragmented.
    /// </summary>
    public delegate void OnWebSocketIncompleteFrameDelegate(WebSocket webSocket, WebSocketFrameReader frame);

    /// <summary>
    /// Delegate for the WebSocket's OnClosed event. The first parameter is the WebSocket object. The second is the closing reason, and the third part is the closing message.
    /// </summary>
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);

    /// <summary>
    /// Delegate for the WebSocket's OnError event. The first parameter is the WebSocket object. Second is the Exception that caused the error.
    /// </summary>
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, System.Exception ex);

    /// <summary>
    /// Delegate for the WebSocket's OnError event. The first parameter is the WebSocket object. Second is the error description.
    /// </summary>
    public delegate void OnWebSocketErrorDescriptionDelegate(WebSocket webSocket, string reason);
}
