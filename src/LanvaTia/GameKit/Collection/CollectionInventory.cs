/*
 * Keeps each given collection's progress by id in a serialized dictionary; adding an id already
 * present replaces that entry.
 */
using System.Collections.Generic;
using TinyJSON;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Collection.Model;

namespace LanvaTia.GameKit.Collection
{
	/// <summary>
	/// Profile section: the collections the player has been given, by id, in the order they came.
	/// </summary>
	public class CollectionInventory : IProfileData
	{
		[Include]
		private Dictionary<string, CollectionInventoryItem> _collections = new Dictionary<string, CollectionInventoryItem>();

		public CollectionInventoryItem GetActiveCollection(string collectionId)
		{
			CollectionInventoryItem item;
			// A null id returns null instead of reaching TryGetValue, which throws on a null key.
			return collectionId != null && _collections.TryGetValue(collectionId, out item) ? item : null;
		}

		public CollectionInventoryItem[] GetActiveCollections
		{
			get
			{
				CollectionInventoryItem[] items = new CollectionInventoryItem[_collections.Count];
				// The array is a new copy, but its entries are the same objects the dictionary
				// holds.
				_collections.Values.CopyTo(items, 0);
				return items;
			}
		}

		public void AddCollection(CollectionInventoryItem item)
		{
			// CollectionId is the key, so it must be set first; a null id throws.
			_collections[item.CollectionId] = item;
		}
	}
}
