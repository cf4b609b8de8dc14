/*
 * Treats two Uris as equal when their scheme, host, port, path and query match, comparing the
 * safe-unescaped text ordinally, so fragments and user info are ignored.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    namespace Caching
    {
        /// <summary>
        /// IEqualityComparer implementation to compare related Uri parts.
        /// </summary>
        public sealed class UriComparer : IEqualityComparer<Uri>
        {
            public bool Equals(Uri x, Uri y)
            {
                return Uri.Compare(x, y, UriComponents.Scheme | UriComponents.Host | UriComponents.Port | UriComponents.PathAndQuery, UriFormat.SafeUnescaped, StringComparison.Ordinal) == 0;
            }

            public int GetHashCode(Uri uri)
            {
                // GetComponents throws on a relative Uri, so relative Uris hash their whole string
                // instead.
                if (!uri.IsAbsoluteUri)
                    return uri.ToString().GetHashCode();
                return uri.GetComponents(UriComponents.Scheme | UriComponents.Host | UriComponents.Port | UriComponents.PathAndQuery, UriFormat.SafeUnescaped).GetHashCode();
            }
        }
    }
}
