namespace LanvaTia.App.Core
{
	/// <summary>
	/// On load progress complete.
	/// Process progress handler : Completed
	/// </summary>
	public delegate void OnLoadProgressComplete ();
}
