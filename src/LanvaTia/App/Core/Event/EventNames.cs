namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Card-game events. Three are the EventId events whose payload they carry (the game manager at
	/// game start and at a shot moon, the reshuffle dictionary).
	/// </summary>
	public static class EventNames
	{
		public const int GAME_LOADING_FINISH = EventId.START_GAME;
		public const int GAME_SHOOT_THE_MOON = EventId.SHOOT_THE_MOON;
		public const int GAME_RESHUFFLED = EventId.RESHUFFLE;
		public const int DEALT_AUTO_PLAY = 1200;
		public const int DEALT_DIALOG_HOW_TO_PLAY_YES = 1201;
		public const int DEALT_DIALOG_HOW_TO_PLAY_NO = 1202;
	}
}
