/*
 * Encoder contract that converts between JSON strings and lists of objects; the alias
 * JSONDataContainer names List<object>.
 */
using System.Collections.Generic;

using JSONDataContainer = System.Collections.Generic.List<object>;

namespace BestHTTP.SocketIO.JsonEncoders
{
    public interface IJsonEncoder
    {
        string Encode(JSONDataContainer obj);

        JSONDataContainer Decode(string json);
    }
}
