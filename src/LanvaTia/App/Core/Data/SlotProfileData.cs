/*
 * Global data record naming the currently active profile.
 */
namespace LanvaTia.App.Core.Data
{
	public class SlotProfileData : IGlobalData
	{
		public string activeProfile;

	}
}
