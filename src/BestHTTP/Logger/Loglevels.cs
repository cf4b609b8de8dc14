using System;

namespace BestHTTP.Logger
{
    /// <summary>
    /// Loglevels, All is equal to Information | Warning | Error | Exception
    /// </summary>
    public enum Loglevels : byte
    {
        /// <summary>
        /// Values rise from All 0 to None 5, so a higher level shows fewer messages.
        /// </summary>
        All,
        Information,
        Warning,
        Error,
        Exception,
        None
    }
}
