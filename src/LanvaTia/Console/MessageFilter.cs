/*
 * Message categories from NONE through SPECIAL; NONE is zero, the default.
 */
using System;

namespace LanvaTia.Console
{
    public enum MessageFilter
    {
        NONE,
        LOG,
        WARNING,
        ERROR,
        SUCCESS,
        SPECIAL,
    }
}
