using System.Collections.Generic;

using JsonDictionary = System.Collections.Generic.IDictionary<string, object>;

namespace BestHTTP.SignalR.JsonEncoders
{
    /// <summary>
    /// Interface for the SignalR plugin to deal with different json library's encoders.
    /// </summary>
    public interface IJsonEncoder
    {
        /// <summary>
        /// Encode the given object to a string.
        /// </summary>
        string Encode(object obj);

        /// <summary>
        /// Decodes a string containing the json data of a message sent by the server.
        /// </summary>
        JsonDictionary DecodeMessage(string json);
    }
}
