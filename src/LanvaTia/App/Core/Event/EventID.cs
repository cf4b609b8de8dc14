namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Boot events. The asset and localization loaders send their ids as the literals used here; the
	/// manifest loaders send eventAppInit, which is the manifest-done event.
	/// </summary>
	public static class EventID
	{
		public const int CORE_EVENT_ID_BOOSTRAP_MANIFEST_LOADER_DONE = 1000;
		public const int CORE_EVENT_ID_BOOSTRAP_ASSET_LOADER_DONE = -108213044;
		public const int CORE_EVENT_ID_BOOSTRAP_LOCALIZATION_DONE = 665670433;
		public const int eventAppInit = CORE_EVENT_ID_BOOSTRAP_MANIFEST_LOADER_DONE;
	}
}
