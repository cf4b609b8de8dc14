/*
 * An item ID and quantity that a mission requires; the defaults are no item and a quantity of one.
 */
namespace LanvaTia.GameKit.Achievement.Mission
{
	public class MissionRequirement
	{
		public string itemIdRequire = null;
		public int    itemQuantityRequire = 1;
	}
}
