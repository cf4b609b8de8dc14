using BestHTTP.WebSocket.Frames;

namespace BestHTTP.WebSocket.Extensions
{
    /// <summary>
    /// Extension interface.
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Called when the request is sent, and the extension can add its negotiation.
        /// </summary>
        void AddNegotiation(HTTPRequest request);

        /// <summary>
        /// Negotiation sent by the server. Called when the response's headers processed.
        /// </summary>
        /// <returns>Return false when something unsupported is in the response to fail the protocol upgrade.</returns>
        bool ParseNegotiation(WebSocketResponse resp);

        /// <summary>
        /// Called before a frame sent to the server, and give a chance to the extension to set the RSV flags in the frame header.
        /// </summary>
        byte GetFrameHeader(WebSocketFrame writer, byte inFlag);

        /// <summary>
        /// The extension can transform the outgoing data before the frame assemblation.
        /// </summary>
        byte[] Encode(WebSocketFrame writer);

        /// <summary>
        /// The extension can transform the received data.
        /// </summary>
        byte[] Decode(byte header, byte[] data);
    }
}
