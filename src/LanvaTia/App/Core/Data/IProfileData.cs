namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// Marks a section held by ProfileData (one player's saved progress).
	/// </summary>
	public interface IProfileData
	{
	}
}
