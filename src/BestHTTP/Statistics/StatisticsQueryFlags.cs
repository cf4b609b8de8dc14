/*
 * Byte flags that select which statistics to query; All sets every bit, so it covers all three.
 */
using System;

namespace BestHTTP.Statistics
{
    [Flags]
    public enum StatisticsQueryFlags : byte
    {
        Connections = 0x01,
        Cache       = 0x02,
        Cookies     = 0x04,

        All         = 0xFF
    }
}
