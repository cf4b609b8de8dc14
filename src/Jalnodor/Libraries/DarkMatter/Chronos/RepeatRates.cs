/*
 * Repeat counts for timed items; -1 means repeat indefinitely, 0 means run once without repeating.
 */
namespace Jalnodor.Libraries.DarkMatter.Chronos
{
	
	public enum RepeatRates
	{
		Indefinitely = -1,
		DontRepeat = 0,
		RepeatOnce = 1,

	}
	
}
