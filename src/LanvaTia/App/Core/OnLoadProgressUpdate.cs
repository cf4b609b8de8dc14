namespace LanvaTia.App.Core
{
	/// <summary>
	/// On load progress update.
	/// Process progress handler : Update
	/// </summary>
	public delegate void OnLoadProgressUpdate (float progress);
}
