namespace LanvaTia.GameKit.Collection.Model
{
	/// <summary>
	/// How many of an item one fill put into its slot.
	/// </summary>
	public class CollectionFillInfo
	{
		public string ItemFillId;
		public int ItemFillQuantity;
	}
}
