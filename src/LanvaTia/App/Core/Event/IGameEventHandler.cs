namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Game event handler.
	/// Callback Delegate for YAppEvent.
	/// </summary>
	public interface IGameEventHandler
	{
		/// <summary>
		/// data is object, so handlers cast it according to eventId.
		/// </summary>
		void HandleEvent (int eventId, System.Object data);
	}
}
