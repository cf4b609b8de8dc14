using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.VirtualGoods;

namespace LanvaTia.GameKit.InventoryManagement
{
	/// <summary>
	/// The player's inventory as a game system: the profile's PlayerInventory, filled with catalogue
	/// items from GameItemDatabase and reward bundles from RewardManager. Every change is saved.
	/// A new player (an empty inventory) gets the DefaultInventory items once the catalogue is loaded.
	/// </summary>
	public class PlayerStorage : AbstractGameSystem
	{
		public const string OPPONENT_TYPE = "Opponent";

		[Inject] GameData _gameData;
		[Inject] GameItemDatabase _itemDatabase;
		[Inject] RewardManager _rewardManager;

		public PlayerInventory Inventory
		{
			get { return _gameData.GetProfileData<PlayerInventory>(); }
		}

		void Start()
		{
			_itemDatabase.OnDatabaseLoaded += OnDatabaseLoaded;
		}

		/// <summary>
		/// The catalogue is (re)loaded on profile load and on a new manifest: the reward bundles are
		/// (re)loaded with it, and an empty inventory gets the default items.
		/// </summary>
		void OnDatabaseLoaded(object sender, GameItemDatabaseEventArg e)
		{
			RewardCollector collector = new RewardCollector();
			collector.AddBundles(_gameData.GetGlobalData<GameRewardConfig>().bundles);
			_rewardManager.SetRewardCollector(collector);

			PlayerInventory inventory = Inventory;
			inventory.itemDatabase = _itemDatabase;
			if (inventory.storage.Count == 0)
			{
				foreach (KeyValuePair<string, List<DefaultInventoryItem>> group in _gameData.GetGlobalData<DefaultInventory>().data)
				{
					foreach (DefaultInventoryItem item in group.Value)
					{
						AddItem(item.ItemId, item.Quantity, "default");
					}
				}
			}
		}

		/// <summary>
		/// Adds quantity of a catalogue item; a negative quantity spends it (a non-consumable is removed).
		/// </summary>
		public void AddItem(string itemId, float quantity, string source)
		{
			PlayerInventory inventory = Inventory;
			InventoryItem item = inventory.GetItemWithId(itemId);
			if (item == null)
			{
				if (quantity < 0)
				{
					return;
				}
				GameItem gameItem = _itemDatabase.GetItemWithId(itemId);
				if (gameItem == null)
				{
					Debug.LogError(string.Format("PlayerStorage: item {0} is not in VirtualGoodsConfig", itemId));
					return;
				}
				item = InventoryItem.CreateWithDataFrom(gameItem);
			}
			AddItem(item, quantity, source);
		}

		public void AddItem(InventoryItem item, float quantity, string source)
		{
			Inventory.AddItem(item, quantity, source);
			_gameData.SaveProfileData();
		}

		public void RemoveItem(string itemId)
		{
			Inventory.RemovePurchaseItem(itemId);
			_gameData.SaveProfileData();
		}

		/// <summary>
		/// Draws the bundle's rewards into the inventory and returns what was drawn.
		/// </summary>
		public List<Reward> AddRewardBundle(string bundleId, string source)
		{
			List<Reward> rewards = _rewardManager.AddRewards(bundleId, source);
			_gameData.SaveProfileData();
			return rewards;
		}

		public bool CheckPurchaseItem(string itemId)
		{
			return Inventory.CheckPurchaseItem(itemId);
		}

		public InventoryItem GetItemWithId(string itemId)
		{
			return Inventory.GetItemWithId(itemId);
		}

		public InventoryItem[] GetItemWithType(string type)
		{
			return Inventory.GetItemWithType(type);
		}

		public float GetQuantityForItem(string itemId)
		{
			return Inventory.GetQuantityForItemWithId(itemId);
		}

		public List<InventoryItem> GetAllItems()
		{
			return Inventory.GetAllItems();
		}

		/// <summary>
		/// Ids of the opponents the player owns.
		/// </summary>
		public List<string> GetOpponentForItem()
		{
			return GetItemWithType(OPPONENT_TYPE).Select(x => x.ItemId).ToList();
		}
	}
}
