using System;

namespace BestHTTP
{
    namespace Caching
    {
        /// <summary>
        /// Contains info about the cache maintanance
        /// </summary>
        public sealed class HTTPCacheMaintananceParams
        {
            /// <summary>
            /// TimeSpan that describes when an entry is regarded as outdated and have the potential to be deleted when cache maintanance is running. To overwrite its worth when constructing the Request.
            /// </summary>
            public TimeSpan DeleteOlder { get; private set; }

            /// <summary>
            /// Maximum size of the cached items in bytes.
            /// </summary>
            public UInt64 MaxCacheSize { get; private set; }

            /// <summary>
            /// Both values are fixed after construction. MaxCacheSize is in bytes, for example 50 *
            /// 1024 * 1024 = 52428800 for 50 MB.
            /// </summary>
            public HTTPCacheMaintananceParams(TimeSpan deleteOlder, UInt64 maxCacheSize)
            {
                this.DeleteOlder = deleteOlder;
                this.MaxCacheSize = maxCacheSize;
            }
        }
    }
}
