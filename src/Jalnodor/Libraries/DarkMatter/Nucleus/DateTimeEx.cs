/*
 * Converts between DateTime values and Unix timestamps counted from the UTC epoch, in whole
 * seconds or in milliseconds.
 */
using System;

namespace Jalnodor.Libraries.DarkMatter.Nucleus
{
	public static class DateTimeEx
	{
		public static long ToUTCUnixTimestamp( this DateTime dateTime )
		{
			// Subtract compares ticks only, so the input is taken as UTC whatever its Kind; the
			// cast drops the fraction, e.g. 90.9 seconds gives 90.
			return (long) dateTime.Subtract( new DateTime(1970,1,1,0,0,0, DateTimeKind.Utc) ).TotalSeconds;
		}

		public static DateTime FromUTCUnixTimestamp( long unixTimestamp )
		{
			return new DateTime(1970,1,1,0,0,0, DateTimeKind.Utc).AddSeconds( unixTimestamp );
		}
		
		public static DateTime FromUTCUnixTimestampMillis( long unixTimestampMillis )
		{
			// Dividing by 1000.0 keeps the sub-second part, e.g. 1500 ms becomes 1.5 seconds.
			return new DateTime(1970,1,1,0,0,0, DateTimeKind.Utc).AddSeconds( unixTimestampMillis / 1000.0 );
		}
	}
}
