/*
 * Ambient clock: code reads TimeProvider.Current.UtcNow, which defaults to the system clock, can
 * be replaced with any provider, and is restored by ResetToDefault.
 */
using System;

namespace Jalnodor.Libraries.DarkMatter.Nucleus
{
	public abstract class TimeProvider
	{
		private static TimeProvider current = DefaultTimeProvider.Instance;

		public static TimeProvider Current
		{
			get
			{
				return TimeProvider.current;
			}
			set
			{
				// Null is rejected, so Current never returns null.
				if( value == null )
				{
					throw new ArgumentNullException( "value" );
				}
				TimeProvider.current = value;
			}
		}

		public abstract DateTime UtcNow
		{
			get;
		}

		public static void ResetToDefault()
		{
			TimeProvider.current = DefaultTimeProvider.Instance;
		}
	}
}
