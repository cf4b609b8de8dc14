/*
 * Supplies the system clock as the default TimeProvider through one shared instance; the private
 * constructor leaves Instance as the only way to get it.
 */
using System;

namespace Jalnodor.Libraries.DarkMatter.Nucleus
{
	public class DefaultTimeProvider : TimeProvider
	{
		private static readonly DefaultTimeProvider instance = new DefaultTimeProvider();

		private DefaultTimeProvider()
		{
		}

		public override DateTime UtcNow
		{
			get
			{
				return DateTime.UtcNow;
			}
		}

		public static DefaultTimeProvider Instance
		{
			get
			{
				return instance;
			}
		}
	}
}
