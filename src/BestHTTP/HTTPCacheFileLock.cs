/*
 * Hands out one shared lock object per Uri, with every access to the static map guarded by
 * SyncRoot. Acquire creates the object on first request and returns that same instance after that,
 * while Remove and Clear drop entries.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    namespace Caching
    {
        internal sealed class HTTPCacheFileLock
        {
            private static Dictionary<Uri, object> FileLocks = new Dictionary<Uri, object>();

            private static object SyncRoot = new object();

            internal static object Acquire(Uri uri)
            {
                lock (SyncRoot)
                {
                    object rsl;
                    // After an entry is removed, the next Acquire for that Uri creates a different
                    // object.
                    if (!FileLocks.TryGetValue(uri, out rsl))
                        FileLocks.Add(uri, rsl = new object());

                    return rsl;
                }
            }

            internal static void Remove(Uri uri)
            {
                lock (SyncRoot)
                {
                    if (FileLocks.ContainsKey(uri))
                        FileLocks.Remove(uri);
                }
            }

            internal static void Clear()
            {
                lock (SyncRoot)
                    FileLocks.Clear();
            }
        }
    }
}
