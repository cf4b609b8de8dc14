/*
 * Returns the whole seconds elapsed from the epoch constant to the local current time, truncated
 * toward zero.
 */
using System;

namespace LanvaTia.Util
{
	public static class DateTimeExtension 
	{
		static DateTime EpochTime = new DateTime(1970, 1, 1);

		public static long TimeSinceEpoch()
		{
			return (long)(DateTime.Now - EpochTime).TotalSeconds;
		}
	}
}
