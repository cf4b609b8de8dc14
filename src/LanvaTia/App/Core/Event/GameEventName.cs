namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Card-hand input events.
	/// </summary>
	public static class GameEventName
	{
		public const int card_drag = 1600;
		public const int drop_card = 1601;
	}
}
