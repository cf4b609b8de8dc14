namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// Marks a section held by GlobalData (settings and manifest config).
	/// </summary>
	public interface IGlobalData
	{
	}
}
