using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.Chronos
{
	/// <summary>
	/// Profile section for the player's local timers (TimeUnit); nothing in the game reads it yet.
	/// </summary>
	public class TimeManager : IProfileData
	{
	}
}
