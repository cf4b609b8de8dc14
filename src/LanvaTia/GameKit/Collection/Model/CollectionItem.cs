namespace LanvaTia.GameKit.Collection.Model
{
	/// <summary>
	/// One slot of a collection: the item id and how many of it the slot takes. In the config
	/// Current is 0; in the profile it counts the items filled in so far.
	/// </summary>
	public class CollectionItem
	{
		public string Id;
		public int Quantity;
		public int Current;

		public bool IsCompleted
		{
			get { return Current >= Quantity; }
		}
	}
}
