namespace LanvaTia.App.Core
{
	/// <summary>
	/// On end of frame delegate.
	/// Callback handler for FrameManager.RemoteWaitForEndOfFrame ()
	/// </summary>
	public delegate void OnEndOfFrameDelegate ();
}
