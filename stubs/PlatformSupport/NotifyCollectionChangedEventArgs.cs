// Stand-in for the PlatformSupport collections library (the plug-in whose other pieces sit in
// src/PlatformSupport): the event-argument type its change-notification delegate names.
namespace PlatformSupport.Collections.Specialized
{
	public class NotifyCollectionChangedEventArgs : System.EventArgs
	{
	}
}
