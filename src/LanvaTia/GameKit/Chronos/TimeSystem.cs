using System;

namespace LanvaTia.GameKit.Chronos
{
	/// <summary>
	/// The clock the game's timers and sales read.
	/// </summary>
	public static class TimeSystem
	{
		public static DateTimeOffset CloudTimeNow
		{
			get { return DateTimeOffset.UtcNow; }
		}

		public static DateTime UtcNow
		{
			get { return DateTime.UtcNow; }
		}
	}
}
