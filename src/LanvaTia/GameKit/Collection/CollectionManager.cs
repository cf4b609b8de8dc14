using System.Collections.Generic;
using Zenject;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Collection.Model;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;

namespace LanvaTia.GameKit.Collection
{
	/// <summary>
	/// Runs the collections: the definitions (CollectionConfig, loaded with the profile) and the
	/// player's progress (CollectionInventory). Items owned in the inventory are moved into the
	/// slots of an active collection; when every slot is full the collection is completed, its
	/// trophy (the game item with the collection's id) and its reward bundle are granted.
	/// </summary>
	public class CollectionManager : AbstractGameSystem
	{
		private const string SOURCE = "collection reward";

		[Inject] private GameData _gameData;
		[Inject] private PlayerStorage _playerStorage;
		[Inject] private RewardManager _rewardManager;
		[Inject] private GameItemDatabase _itemDatabase;

		private CollectionDatabase _database = new CollectionDatabase();
		private CollectionInventory _inventory;

		public event CollectionCallback CollectionActivated;
		public event CollectionItemFilled ItemFilled;
		public event CollectionCallback BeforeCompleted;
		public event CollectionCompleteCallback Completed;
		public event CollectionMessageUpdate ProgressionMessage;

		public CollectionDatabase Database
		{
			get { return _database; }
		}

		public CollectionInventory Inventory
		{
			get
			{
				if (_inventory == null)
					_inventory = _gameData.GetProfileData<CollectionInventory>();
				return _inventory;
			}
		}

		private void Start()
		{
			_gameData.OnProfileDataLoaded += OnProfileLoaded;
		}

		private void OnProfileLoaded()
		{
			_database.ClearCollection();
			_database.AddCollection(_gameData.GetGlobalData<CollectionConfig>().collection);
			_inventory = _gameData.GetProfileData<CollectionInventory>();
		}

		/// <summary>
		/// Every collection the player has been given (active, locked again or completed).
		/// </summary>
		public List<CollectionInventoryItem> GetActiveCollection()
		{
			return new List<CollectionInventoryItem>(Inventory.GetActiveCollections);
		}

		public List<CollectionItem> GetRequireItemForCollection(string collectionId)
		{
			CollectionInventoryItem collection = Inventory.GetActiveCollection(collectionId);
			return collection != null ? collection.Slots : new List<CollectionItem>();
		}

		/// <summary>
		/// The inventory entry of each slot's item, in slot order; an item not owned comes as an
		/// entry with quantity 0.
		/// </summary>
		public List<InventoryItem> GetRequireItemInInventoryForCollection(string collectionId)
		{
			List<InventoryItem> items = new List<InventoryItem>();
			foreach (CollectionItem slot in GetRequireItemForCollection(collectionId))
			{
				InventoryItem owned = _playerStorage.GetItemWithId(slot.Id);
				items.Add(owned ?? InventoryItem.CreateWithDataFrom(_itemDatabase.GetItemWithId(slot.Id)));
			}
			return items;
		}

		/// <summary>
		/// The completion message of a completed collection, else the Progression message with the
		/// highest threshold the filled share has reached; null if none applies.
		/// </summary>
		public CollectionProgressMessage GetProgressMessageForCollection(string collectionId)
		{
			CollectionGroup group = _database.GetCollectionWithId(collectionId);
			CollectionInventoryItem collection = Inventory.GetActiveCollection(collectionId);
			if (group == null || collection == null)
				return null;
			if (collection.IsCompleted)
				return group.GetMessageByType(MessageEventType.Completed);

			float progress = collection.Progress;
			CollectionProgressMessage result = null;
			foreach (CollectionProgressMessage message in group.Messages)
			{
				if (message.Type == MessageEventType.Progression && message.PercentageComplete <= progress
					&& (result == null || message.PercentageComplete >= result.PercentageComplete))
				{
					result = message;
				}
			}
			return result;
		}

		/// <summary>
		/// Moves up to numberToFill (all that fit when negative) owned items into the item's slot
		/// of an active collection, and completes the collection when every slot is full.
		/// </summary>
		public void FillItemToCollection(string collectionId, string itemId, int numberToFill)
		{
			CollectionInventoryItem collection = Inventory.GetActiveCollection(collectionId);
			if (collection == null || collection.Type != CollectionType.Active)
				return;
			CollectionItem slot = collection.Slots.Find(x => x.Id == itemId);
			if (slot == null)
				return;

			int count = System.Math.Min((int)_playerStorage.GetQuantityForItem(itemId), slot.Quantity - slot.Current);
			if (numberToFill >= 0)
				count = System.Math.Min(count, numberToFill);
			if (count <= 0)
				return;

			_playerStorage.AddItem(itemId, -count, SOURCE);
			slot.Current += count;
			_gameData.SaveProfileData();

			if (ItemFilled != null)
				ItemFilled(collectionId, new List<CollectionFillInfo> { new CollectionFillInfo { ItemFillId = itemId, ItemFillQuantity = count } });
			if (ProgressionMessage != null)
				ProgressionMessage(collectionId, GetProgressMessageForCollection(collectionId));

			if (collection.Slots.TrueForAll(x => x.IsCompleted))
				CompleteCollection(collectionId);
		}

		/// <summary>
		/// Gives the player the collection (or unlocks it again), starting with empty slots.
		/// </summary>
		public void ActiveCollection(string collectionId)
		{
			CollectionInventoryItem collection = GetOrCreate(collectionId);
			if (collection == null || collection.Type != CollectionType.Locked)
				return;
			collection.Type = CollectionType.Active;
			_gameData.SaveProfileData();
			if (CollectionActivated != null)
				CollectionActivated(collectionId);
		}

		public void DeactiveCollection(string collectionId)
		{
			CollectionInventoryItem collection = Inventory.GetActiveCollection(collectionId);
			if (collection == null || collection.Type != CollectionType.Active)
				return;
			collection.Type = CollectionType.Locked;
			_gameData.SaveProfileData();
		}

		/// <summary>
		/// Fills every slot, marks the collection completed and grants its trophy and reward bundle
		/// (a chest is queued for the popup sequence).
		/// </summary>
		public void CompleteCollection(string collectionId)
		{
			CollectionInventoryItem collection = GetOrCreate(collectionId);
			if (collection == null || collection.IsCompleted)
				return;
			CollectionGroup group = _database.GetCollectionWithId(collectionId);

			if (BeforeCompleted != null)
				BeforeCompleted(collectionId);

			foreach (CollectionItem slot in collection.Slots)
			{
				slot.Current = slot.Quantity;
			}
			collection.Type = CollectionType.Completed;

			_playerStorage.AddItem(collectionId, 1, SOURCE);
			List<Reward> rewards = new List<Reward>();
			if (group != null && !string.IsNullOrEmpty(group.RewardBundle))
			{
				rewards = _playerStorage.AddRewardBundle(group.RewardBundle, SOURCE);
				RewardBundle bundle = _rewardManager.GetBundle(group.RewardBundle);
				if (bundle != null && bundle.IsChest)
					_rewardManager.CacheChestForAnimation(group.RewardBundle, rewards);
			}
			_gameData.SaveProfileData();

			if (Completed != null)
				Completed(collectionId, rewards);
		}

		/// <summary>
		/// Starts the completed repeatable collections again with empty slots.
		/// </summary>
		public void ReactiveRepeatableCollections()
		{
			bool changed = false;
			foreach (CollectionInventoryItem collection in Inventory.GetActiveCollections)
			{
				CollectionGroup group = _database.GetCollectionWithId(collection.CollectionId);
				if (collection.IsCompleted && group != null && group.Repeatable)
				{
					collection.Slots.ForEach(x => x.Current = 0);
					collection.Type = CollectionType.Active;
					changed = true;
				}
			}
			if (changed)
				_gameData.SaveProfileData();
		}

		/// <summary>
		/// How many more of the item the active collections can take; -1 when no collection uses
		/// the item at all.
		/// </summary>
		public int GetRemainForItemInCollection(string itemId)
		{
			int remain = -1;
			foreach (CollectionGroup group in _database.GetListItemDetail)
			{
				if (!group.Items.Exists(x => x.Id == itemId))
					continue;
				remain = System.Math.Max(remain, 0);
				CollectionInventoryItem collection = Inventory.GetActiveCollection(group.Id);
				if (collection != null && collection.Type == CollectionType.Active)
				{
					foreach (CollectionItem slot in collection.Slots)
					{
						if (slot.Id == itemId)
							remain += System.Math.Max(0, slot.Quantity - slot.Current);
					}
				}
			}
			return remain;
		}

		private CollectionInventoryItem GetOrCreate(string collectionId)
		{
			CollectionInventoryItem collection = Inventory.GetActiveCollection(collectionId);
			CollectionGroup group = _database.GetCollectionWithId(collectionId);
			if (collection != null || group == null)
				return collection;

			collection = new CollectionInventoryItem { CollectionId = collectionId, Type = CollectionType.Locked };
			foreach (CollectionItem item in group.Items)
			{
				collection.Slots.Add(new CollectionItem { Id = item.Id, Quantity = item.Quantity });
			}
			Inventory.AddCollection(collection);
			return collection;
		}
	}
}
