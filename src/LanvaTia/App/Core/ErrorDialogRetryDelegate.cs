using UnityEngine;

namespace LanvaTia.App.Core
{
	/// <summary>
	/// User error dialog reload delegate.
	/// Retry to load an error container instance after user's error dialog has been cancelled!
	/// </summary>
	public delegate void ErrorDialogRetryDelegate ();
}
