namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Events heard by the trackers. The three LOAD_* ids are the boot loaders' done events
	/// (VersionTracking waits for all three loaders). CARD_PLAY and START_ROUND are the ids PlayerView and
	/// RoundStartAnim send.
	/// </summary>
	public static class EventId
	{
		public const int LOAD_GAME_CONFIG = EventID.CORE_EVENT_ID_BOOSTRAP_MANIFEST_LOADER_DONE;
		public const int LOAD_GAME_CONFIG_LOCAL = EventID.CORE_EVENT_ID_BOOSTRAP_ASSET_LOADER_DONE;
		public const int LOAD_LOCALIZE_CONFIG = EventID.CORE_EVENT_ID_BOOSTRAP_LOCALIZATION_DONE;

		public const int BANNER_READY_CLICK = 1100;
		public const int CARD_PLAY = -1747051674;
		public const int END_ROUND = 1102;
		public const int EVENT_UPSIGHT_VIEWED = 1103;
		public const int FAIL_TO_PURCHASE = 1104;
		public const int FINISH_GAME = 1991799220;
		public const int INIT_USER_DATA = 1106;
		public const int NEW_SESSION = 1107;
		public const int ON_CONNECT_IAP_FAILED = 1108;
		public const int ON_INITIATE_CHECKOUT = 1109;
		public const int ON_PLAYER_QUIT = 1110;
		public const int PASS_CARDS = 1111;
		public const int POPUP_SHOW = 1112;
		public const int PURCHASE_COMPLETED = 1113;
		public const int RESHUFFLE = 1114;
		public const int RESIGN = 1115;
		public const int RESTORE_COMPLETED = 1116;
		public const int RESTORE_FAILED = 1117;
		public const int ROUND_EXTENSION = 1118;
		public const int SHOOT_THE_MOON = 1119;
		public const int START_GAME = 1120;
		public const int START_ROUND = -442728045;
		public const int TUTORIAL_FINISH = 1122;
		public const int TUTORIAL_HAVE_PLAYED_BEFORE = 1123;
		public const int TUTORIAL_PAGE_SWITCH = 1124;
		public const int TUTORIAL_SKIP = 1125;
		public const int TUTORIAL_START_SHOW = 1126;
	}
}
