namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// View events. BannerClick carries a BannerClickEvent, as EventId.BANNER_READY_CLICK expects.
	/// </summary>
	public static class EventName
	{
		public const int BannerClick = EventId.BANNER_READY_CLICK;
		public const int DailyRewardPayout = 1300;
		public const int PlayerDropCard = 1301;
		public const int PlayerScoreChange = 1302;
		public const int PlayerWinTrick = 1303;
		public const int TapDailyRewardButton = 1304;
	}
}
