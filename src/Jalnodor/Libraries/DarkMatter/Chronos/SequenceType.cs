/*
 * Kinds of timed sequence: a single run, a recurring run, or several runs.
 */
namespace Jalnodor.Libraries.DarkMatter.Chronos
{

	public enum SequenceType
	{
		OneShot,
		Recurring,
		MultiTime
	}

}
