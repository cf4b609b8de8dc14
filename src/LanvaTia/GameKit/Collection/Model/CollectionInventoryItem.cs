using System.Collections.Generic;

namespace LanvaTia.GameKit.Collection.Model
{
	/// <summary>
	/// A collection in the player's profile: its stage and the filled count of each slot.
	/// </summary>
	public class CollectionInventoryItem
	{
		public string CollectionId;
		public CollectionType Type;
		public List<CollectionItem> Slots = new List<CollectionItem>();

		public bool IsCompleted
		{
			get { return Type == CollectionType.Completed; }
		}

		/// <summary>
		/// Share of all slot units filled, from 0 to 1.
		/// </summary>
		public float Progress
		{
			get
			{
				int total = 0;
				int current = 0;
				foreach (CollectionItem slot in Slots)
				{
					total += slot.Quantity;
					current += System.Math.Min(slot.Current, slot.Quantity);
				}
				return total > 0 ? (float)current / total : 0f;
			}
		}
	}
}
