namespace LanvaTia.GameKit.Chronos.Data
{
	/// <summary>
	/// A local timer of TimeManager; nothing in the game reads it yet.
	/// </summary>
	public class TimeUnit
	{
	}
}
