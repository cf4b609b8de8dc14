/*
 * Stores a player's owned items in a dictionary keyed by item ID and raises events when items are
 * added, updated, removed or cleared. AddItem stores a new item or passes on to UpdateItem, which
 * applies each usage type's rule: consumables accumulate, limited items are capped at
 * LimitQuantity, and non-consumables are kept until a negative quantity removes them. Update
 * events always fire before removal events. Query methods read the storage, and
 * GetPurchaseQuantityForItem can also value unowned items through itemDatabase. Only storage and
 * receivedGiftKey are marked for TinyJSON serialization.
 */
using System;
using System.Collections.Generic;
using TinyJSON;
using LanvaTia.App.Core.Data;
using System.Linq;
using LanvaTia.GameKit;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.TrickBasedCardGame;

public class PlayerInventory : IProfileData
{
	public const string FEATURE_OPPONENT_SELECT = "feature_opponent_select";
	public const string FEATURE_STAR_MAP = "feature_star_map";
	public const string FEATURE_SIDE_MISSIONS = "feature_side_missions";
	public const string FEATURE_COLLECTIONS = "feature_collections";

	// First time user features
	public const string FEATURE_FIRST_TIME_ENTER_GAME = "feature_first_time_enter_game";
	public const string FEATURE_FIRST_TIME_ENTER_MENU = "feature_first_time_enter_menu";
	public const string FEATURE_FIRST_TIME_MENU_TUTORIAL = "feature_first_time_menu_tutorial";
	public const string FEATURE_FIRST_TIME_PLAY_GAME = "feature_first_time_play_game";
	public const string FEATURE_FIRST_TIME_STAR_MAP = "feature_first_time_star_map";
	public const string FEATURE_REDO = "feature_redo";
	public const string FEATURE_RESHUFFLE = "feature_reshuffle";
	public const string FEATURE_ROUND_EXTENSION = "feature_round_extension";
	public const string FEATURE_NARRATIVE_STAR_MAP = "feature_narrative_star_map";
	public const string FEATURE_DISABLE_RANK_REWARD = "feature_disable_rank_reward";
	public const string FEATURE_FIRST_TIME_END_MATCH = "feature_first_time_end_match";

    public delegate void InventoryItemAdded(InventoryItem item);

	public delegate void InventoryItemRemove(InventoryItem item);

	public delegate void InventoryUpdate(InventoryItem item, float addedQuantity);

    public delegate void InventoryUpdateDetail(InventoryItem item, float addedQuantity, string source);

	public delegate void InventoryError(InventoryItem item, InventoryErrorCode code);

    public delegate void InventoryClear();

	public event InventoryItemAdded OnItemAdded;
	public event InventoryItemRemove OnItemRemoved;
	public event InventoryUpdate OnItemUpdate;
    public event InventoryUpdateDetail OnItemUpdateDetail;
	public event InventoryError OnError;
	public event InventoryClear OnInventoryClear;

	
	/// <summary>
	/// Keyed by ItemId, so an item appears at most once; adding an item that already exists goes
	/// through UpdateItem.
	/// </summary>
	[Include] public Dictionary<string, InventoryItem> storage = new Dictionary<string, InventoryItem>();
	/// <summary>
	/// Excluded from serialization, so it must be set again after loading. If it is null, unowned
	/// items are valued at 0 by GetPurchaseQuantityForItem.
	/// </summary>
	[Exclude] public GameItemDatabase itemDatabase { protected get; set; }

	[Include]
	public List<string> receivedGiftKey = new List<string>();

	/// <summary>
	/// For a new ID, the item object passed in is stored as is, after its Quantity has been
	/// overwritten with the amount granted.
	/// </summary>
	public void AddItem(InventoryItem item, float quantity, string source)
	{
		// Items whose type equals "NULL" are skipped without raising any event.
		if (item.ItemType == "NULL")
		{
            return;
		}

		if (!storage.ContainsKey(item.ItemId))
		{
			float finalQuantity = quantity;
			if (item.UsageType == UsageType.Limited)
			{
				// The cap counts from the incoming item's own Quantity. For example, LimitQuantity
				// 5, item.Quantity 2 and a request of 10 give a remainder of 3, so Quantity
				// becomes 3.
				float remainQuantity = item.LimitQuantity - item.Quantity;
				if (quantity >= remainQuantity)
				{
					finalQuantity = remainQuantity;
				}
			}
			item.Quantity = finalQuantity;

			// Add data to store
			storage.Add(item.ItemId, item);

			NotifyItemAdded(item);
			// Listeners receive the requested quantity here, which can differ from the capped
			// amount stored above.
			NotifyItemUpdate(item, quantity, source);
		}
		else
		{
			// Update item if storage already had one
			UpdateItem(item.ItemId, quantity, source);
		}
	}

	public void RemovePurchaseItem(string itemId)
	{
		if (storage.ContainsKey(itemId))
		{
			InventoryItem item = storage[itemId];
			storage.Remove(itemId);
			// The update event is raised with -1 and source "remove", then the removal event. The
			// entry is already gone from storage when both run.
			NotifyItemUpdate(item, -1, "remove");
			NotifyItemRemove(item);
		}
	}

    /// <summary>
    /// Has no effect for IDs not in storage, and for usage types other than the three handled.
    /// </summary>
    protected void UpdateItem(string itemId, float addedQuantity, string source)
    {

		if (storage.ContainsKey(itemId))
		{            
			InventoryItem toUpdate = storage[itemId];

            // Add quantity for unlimited item
			if (toUpdate.UsageType == UsageType.Consumable) {
                // There is no bound, so a negative addedQuantity reduces the count and can take it
                // below zero.
                toUpdate.Quantity += addedQuantity;
                NotifyItemUpdate(toUpdate, addedQuantity, source);
			}
            // Check if limited item is able to add quantity or not
			else
            {
				if (toUpdate.UsageType == UsageType.Limited) {
					float remainQuantity = toUpdate.LimitQuantity - toUpdate.Quantity;
					// Adds the full amount only when it stays under the cap. For example,
					// LimitQuantity 5, Quantity 4 and 3 added give a remainder of 1, so Quantity
					// becomes 5 and listeners get 1.
					if (addedQuantity < remainQuantity)
                    {
						toUpdate.Quantity += addedQuantity;
						NotifyItemUpdate(toUpdate, addedQuantity, source);
					}
					else
					{
                        toUpdate.Quantity += remainQuantity;
                        NotifyItemUpdate(toUpdate, remainQuantity, source);
					}
				}
				else if (toUpdate.UsageType == UsageType.NonConsumable)
				{
                    // A non-consumable is either owned or not. Adding a non-negative amount
                    // changes nothing, and any negative amount removes it.
                    if (addedQuantity >= 0)
					{
						return;
					}

					storage.Remove(itemId);
					NotifyItemUpdate(toUpdate, -1, source);
					NotifyItemRemove(toUpdate);
				}
			}

		}
    }
        

	/// <summary>
	/// Raises only OnInventoryClear; per-item removal events do not fire.
	/// </summary>
	public void RemoveAllPurchase()
	{
		storage.Clear();
		if(OnInventoryClear != null)
			OnInventoryClear();
	}

	public bool CheckPurchaseItem(string itemId)
	{
		return storage.ContainsKey(itemId);
	}

	public bool CheckPurchaseNonConsumableItem(string itemId)
	{
		if (CheckPurchaseItem(itemId)) {
			InventoryItem item = storage[itemId];
			return item.UsageType == UsageType.NonConsumable;
		}
		return false;
	}

	/// <summary>
	/// Returns the amount a purchase of quantity would grant. A consumable gives quantity, a
	/// non-consumable gives 1 even if already owned, and a limited item gives the smaller of
	/// quantity and the remaining room. An item neither owned nor found through itemDatabase gives
	/// 0.
	/// </summary>
	public float GetPurchaseQuantityForItem(string itemId, float quantity)
	{
		InventoryItem item = null;
		if (CheckPurchaseItem(itemId))
		{
			item = storage[itemId];
		}
		else if (itemDatabase != null)
		{
			GameItem gameItem = itemDatabase.GetItemWithId(itemId);
			// For an unowned item, the remaining room is measured from the Quantity of this
			// freshly created item, not from any stored entry.
			item = InventoryItem.CreateWithDataFrom(gameItem);
		}
		if (item != null)
		{
			if (item.UsageType == UsageType.Consumable)
			{
				return quantity;
			}
            if (item.UsageType == UsageType.NonConsumable)
			{
				return 1;
			}
			if (item.UsageType == UsageType.Limited)
			{
				float remainQuantity = item.LimitQuantity - item.Quantity;
				if (quantity < remainQuantity)
				{
					return quantity;
				}
				return remainQuantity;
			}
		}
		return 0;
	}

	public float GetRemainQuantityForLimitedItem(string itemId)
	{
		if (CheckPurchaseItem(itemId))
		{
			InventoryItem item = storage[itemId];
            if (item.UsageType == UsageType.Limited)
            {
                return item.LimitQuantity - item.Quantity;
            }
		}
		// -1 marks that the item is not owned or is not limited, so it cannot be confused with a
		// full limited item, which returns 0.
		return -1;
	}

	/// <summary>
	/// Builds a debug dump by substituting placeholders into the text templates for each stored
	/// item. Meta lines are included only when Meta is non-null, and then each additionInfo pair
	/// becomes a key : value line.
	/// </summary>
	public override string ToString ()
	{
		string metaFormatString = "\t\t#key# : #value#\n";
		string itemFormatString = "{\n\tItemId : #id#\n\tQuantity : #quantity#\n\tType : #type#\n\tUsage : #usage#\n\tMeta : {\n\t\t#meta#\n\t}\n}\n";
		string result = string.Empty;

		foreach(KeyValuePair<string, InventoryItem> pair in storage)
		{
			// Meta
			string metaInfoString = string.Empty;
			if (pair.Value.Meta != null)
			{
				metaInfoString += string.Format("Name : {0}\n", pair.Value.Meta.name);
				metaInfoString += string.Format("\t\tDescription : {0}\n", pair.Value.Meta.description);
				foreach (KeyValuePair<string, string> additionInfoPair in pair.Value.Meta.additionInfo)
				{
					string formatInfoString = metaFormatString;
					formatInfoString = formatInfoString.Replace("#key#", additionInfoPair.Key);
					formatInfoString = formatInfoString.Replace("#value#", additionInfoPair.Value);
					metaInfoString += formatInfoString;
				}
			}

			// Item
			string itemInfoString = itemFormatString;
			itemInfoString = itemInfoString.Replace("#id#", pair.Value.ItemId);
			itemInfoString = itemInfoString.Replace("#quantity#", pair.Value.Quantity.ToString());
			itemInfoString = itemInfoString.Replace("#type#", pair.Value.ItemType.TypeName);
			itemInfoString = itemInfoString.Replace("#usage#", pair.Value.UsageType.ToString());
			itemInfoString = itemInfoString.Replace("#meta#", metaInfoString);

			result += itemInfoString;
		}

		return result;
	}

	public float GetQuantityForItemWithId(string itemId)
	{
		if (storage.ContainsKey(itemId))
		{
			return storage[itemId].Quantity;
		}
		return 0;
	}

	public InventoryItem GetItemWithId(string id)
	{
		if (storage.ContainsKey(id))
		{
			return storage[id];
		}
		return null;
	}

	/// <summary>
	/// Linear scan over storage. It returns a new array, empty when no item matches; the order
	/// follows the dictionary's enumeration.
	/// </summary>
	public InventoryItem[] GetItemWithType(string type)
	{
		List<InventoryItem> items = new List<InventoryItem>();
		foreach(KeyValuePair<string, InventoryItem> pair in storage)
		{
			if (pair.Value.ItemType == type)
			{
				items.Add(pair.Value);
			}
		}
		return items.ToArray();
	}

	public InventoryItem[] GetItemWithTypeAndRarity(string typeName, string rariry)
	{
		List<InventoryItem> items = new List<InventoryItem>();
		foreach(KeyValuePair<string, InventoryItem> pair in storage)
		{
			if (pair.Value.ItemType == typeName && pair.Value.Rarity == rariry)
			{
				items.Add(pair.Value);
			}
		}
		return items.ToArray();
	}

	public List<InventoryItem> GetAllItems()
	{
		return storage.Values.ToList();
	}

	#region Private functions
	private void NotifyItemAdded(InventoryItem item)
	{
		if (OnItemAdded != null)
		{
			OnItemAdded(item);
		}
	}

	private void NotifyItemRemove(InventoryItem item)
	{
		if (OnItemRemoved != null)
		{
			OnItemRemoved(item);
		}
	}

    /// <summary>
    /// Raises the short event, which drops the source, and then the detailed event with the source.
    /// Either may have no subscribers.
    /// </summary>
    private void NotifyItemUpdate(InventoryItem item, float addedQuantiy, string source)
	{
		if (OnItemUpdate != null)
		{
			OnItemUpdate(item, addedQuantiy);
		}
		if(OnItemUpdateDetail != null)
		{
			OnItemUpdateDetail(item, addedQuantiy, source);
		}

	}

	private void NotifyError(InventoryItem item, InventoryErrorCode code)
	{
        string itemId = item == null ? "NULL" : item.ItemId;
		if (OnError != null)
		{
			OnError(item, code);
		}
	}

    #endregion
}
