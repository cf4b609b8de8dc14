namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Store events; the purchase and restore results are the EventId events whose payload they carry.
	/// </summary>
	public static class GameEventType
	{
		public const int PURCHASE_FAILED = EventId.FAIL_TO_PURCHASE;
		public const int PURCHASE_SUCCESFULLY = EventId.PURCHASE_COMPLETED;
		public const int RESTORE_SUCCESFULLY = EventId.RESTORE_COMPLETED;
		public const int SAVE = 1400;
	}
}
