/*
 * Callback type that takes the connection passed in when it is recycled.
 */
namespace BestHTTP
{
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);
}
