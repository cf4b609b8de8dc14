using System;

namespace LanvaTia.App.Core.ManifestUtil
{
    public class DateTimeEx
    {
        public DateTimeEx()
        {
        }

        /// <summary>
        /// Returns the number of seconds since January 1, 1970.
        /// </summary>
        /// <returns></returns>
        public static long ToUTCUnixTimestamp()
        {
            return ToUTCUnixTimestamp(DateTime.UtcNow);
        }

        /// <summary>
        /// Returns the number of seconds since January 1, 1970.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long ToUTCUnixTimestamp(DateTime dateTime)
        {
            // Fractional seconds are truncated toward zero by the cast, so 1.9 seconds after the
            // epoch gives 1.
            return (long)dateTime.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// Returns a DateTime instance that corresponds to the amount of time since Janurary 1, 1970
        /// </summary>
        /// <param name="unixTimestamp"></param>
        /// <returns></returns>
        public static DateTime FromUTCUnixTimestamp(long unixTimestamp)
        {
            // The result is always UTC, whatever the caller's local zone.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTimestamp);
        }

        /// <summary>
        /// Returns a DateTime instance that corresponds to the amount of time since Janurary 1, 1970
        /// </summary>
        /// <param name="unixTimestampMillis"></param>
        /// <returns></returns>
        public static DateTime FromUTCUnixTimestampMillis(long unixTimestampMillis)
        {
            // Divides by 1000.0 so milliseconds survive as a fraction; 1500 becomes 1.5 seconds.
            return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unixTimestampMillis / 1000.0);
        }
    }
}
