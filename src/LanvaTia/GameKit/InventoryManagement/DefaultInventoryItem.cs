/*
 * One starting item: the catalogue id and the quantity a new player is given.
 */
namespace LanvaTia.GameKit.InventoryManagement
{
	public class DefaultInventoryItem
	{
		public string ItemId;
		public float Quantity;
	}
}
