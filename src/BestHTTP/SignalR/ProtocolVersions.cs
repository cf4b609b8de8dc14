/*
 * Protocol versions 2.0, 2.1 and 2.2, stored as bytes 0 to 2.
 */
namespace BestHTTP.SignalR
{
    public enum ProtocolVersions : byte
    {
        Protocol_2_0 = 0,
        Protocol_2_1 = 1,
        Protocol_2_2 = 2
    }

}
