/*
 * Debug console commands that add items to the player's inventory through PlayerStorage.AddItem,
 * always with the source "debug". StartedPackCommand gathers the injected services these commands
 * share. The consumable and durable commands take an item id and quantity from their public fields
 * and offer ids from VirtualGoodsConfig filtered by usage type. The collection command adds every
 * item of type Collection, the starter pack adds a fixed bundle and completes quests, and the
 * quick currency commands add fixed gem or star amounts.
 */
using System.Collections.Generic;

using UnityEngine;
using Zenject;

using LanvaTia.Console;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.QuestSystem.Graph;
using LanvaTia.GameKit.StarMap;
using LanvaTia.GameKit.QuestSystem.Core;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.GameKit.Achievement.Mission;
using LanvaTia.GameKit.QuestSystem.Model;


/// <summary>
/// Shared base for the pack commands: it holds the injected services as protected fields and
/// supplies empty Execute and HelpInfo, which each subclass overrides.
/// </summary>
public abstract class StartedPackCommand : DebugConsoleCommand
{
	[Inject] protected GameData _gameData;
	[Inject] protected StarMapSystem _starMap; 
	[Inject] protected GraphFSMManager _manager;
	[Inject] protected QuestManager _questManager;
	[Inject] protected MissionManager _mission;
	[Inject] protected PlayerStorage _inventory ;
	[Inject] protected GameItemDatabase _database;

	protected StartedPackCommand() : base() {}

	public override void Execute(string[] args)
	{
		
	}

	public override string HelpInfo()
	{
		return string.Empty;
	}
}


namespace LanvaTia.Console
{
	[Category("Feature", "Inventory", "Add")]
	[Alias("Consumable items")]
	public class AddConsumableCommand : StartedPackCommand
	{
		public string ItemId;

		public int Quantity;

		
		/// <summary>
		/// For "ItemId" the console gets the ids of all consumable virtual goods; any other field,
		/// Quantity included, gets null.
		/// </summary>
		public override List<string> ValuesOf(string fieldName)
		{
			var globalData = _gameData.GetGlobalData<VirtualGoodsConfig>();
			if(fieldName == "ItemId")
			{
				List<string> items = new List<string>();
				foreach(var a in globalData.virtualGoods)
				{	
					if(a.usageType == UsageType.Consumable)
					{
						items.Add(a.itemId);
					}
				}
				return items;
			}
			return null;
		}

		public override string HelpInfo()
		{
			return string.Empty;
		}

		public override void Execute(string[] args)
		{
			// An empty or null ItemId does nothing; Quantity is passed to AddItem unchanged.
			if(!string.IsNullOrEmpty(ItemId))
			{
				_inventory.AddItem(ItemId, Quantity,"debug");
			}
		}
	}

	[Category("Feature", "Inventory", "Add")]
	[Alias("Durable items")]
	public class AddDurableCommand : StartedPackCommand
	{
		public string ItemId;

		public int Quantity;

		

		/// <summary>
		/// Same as the consumable command but offers only NonConsumable item ids.
		/// </summary>
		public override List<string> ValuesOf(string fieldName)
		{
			var globalData = _gameData.GetGlobalData<VirtualGoodsConfig>();
			if(fieldName == "ItemId")
			{
				List<string> items = new List<string>();
				foreach(var a in globalData.virtualGoods)
				{		
					if(a.usageType == UsageType.NonConsumable)
					{
						items.Add(a.itemId);
					}
				}
				return items;
			}
			return null;
		}


		public override string HelpInfo()
		{
			return string.Empty;
		}

		public override void Execute(string[] args)
		{
			if(!string.IsNullOrEmpty(ItemId))
			{
				_inventory.AddItem(ItemId, Quantity,"debug");
			}
		}
	}

	

	
	[Category("Feature", "Inventory", "Add")]
	[Alias("Starter Pack")]
	public class StarCommand : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Starter pack quickly ";
		}

		/// <summary>
		/// Grants a fixed set of currency, one character and several items whose ids begin with
		/// feature_, then marks each quest in the quest database complete.
		/// </summary>
		public override void Execute(string[] args)
		{
			_inventory.AddItem("Star", 10, "debug");
			_inventory.AddItem("Gem", 500, "debug");
			_inventory.AddItem("character_krodor", 1, "debug");
			_inventory.AddItem("feature_opponent_select", 1, "debug");
			_inventory.AddItem("feature_star_map", 1, "debug");
			_inventory.AddItem("feature_side_missions", 1, "debug");
			_inventory.AddItem("feature_reshuffle", 1, "debug");
			_inventory.AddItem("feature_round_extension", 1, "debug");
			_inventory.AddItem("feature_collections", 1, "debug");
			
			// GetListItemDetail is read as a property, and CompleteQuest is called with each
			// entry's QuestId.
			var regularQuests = _questManager._questDB.GetListItemDetail ;
			foreach(var quest in regularQuests)
			{
				_questManager.questInventory.CompleteQuest(quest.QuestId);
			}


			// The only command in this file that saves the profile, and it does so once, after all
			// grants and quest completions.
			_gameData.SaveProfileData();

		}
	}


	[Category("Feature", "Inventory", "Add")]
	[Alias("Add Collection items")]
	public class AddCollectionCommand : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Quickly add collection items";
		}

		public override void Execute(string[] args)
		{
			// Walks every virtual good in the global config, not only items the player already
			// holds.
			var globalData = _gameData.GetGlobalData<VirtualGoodsConfig>();
			
			foreach(var a in globalData.virtualGoods){
				// string.Compare is case-sensitive, so only a type name of exactly "Collection"
				// matches; each match adds 5 of that item.
				if(string.Compare(a.ItemType.TypeName, "Collection")==0)
				{
					_inventory.AddItem(a.itemId, 5, "debug");
				}
			}
		}
	}

	/// <summary>
	/// Each quick currency command adds a fixed amount of "Gem" or "Star", the amount named in its
	/// alias.
	/// </summary>
	[Category("Feature","Inventory","Add","Quick Currency")]
	[Alias("Gems 25")]
	public class SubMenuGems25Command : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Quickly currency gems";
		}

		public override void Execute(string[] args)
		{
			_inventory.AddItem("Gem", 25, "debug");
		}
	}

	[Category("Feature","Inventory","Add","Quick Currency")]
	[Alias("Gems 50")]
	public class SubMenuGems50Command : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Quickly currency gems";
		}

		public override void Execute(string[] args)
		{
			_inventory.AddItem("Gem", 50, "debug");
		}
	}

	[Category("Feature","Inventory","Add","Quick Currency")]
	[Alias("Gems 100")]
	public class SubMenuGems100Command : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Quickly currency gems";
		}

		public override void Execute(string[] args)
		{
			_inventory.AddItem("Gem", 100, "debug");
		}
	}

	[Category("Feature","Inventory","Add","Quick Currency")]
	[Alias("Stars 1")]
	public class SubMenuStars1Command : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Quickly currency stars";
		}

		public override void Execute(string[] args)
		{
			_inventory.AddItem("Star", 1, "debug");
		}
	}

	[Category("Feature","Inventory","Add","Quick Currency")]
	[Alias("Stars 5")]
	public class SubMenuStars5Command : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Quickly currency stars";
		}

		public override void Execute(string[] args)
		{
			_inventory.AddItem("Star", 5, "debug");
		}
	}

	[Category("Feature","Inventory","Add","Quick Currency")]
	[Alias("Stars 10")]
	public class SubMenuStars10Command : StartedPackCommand
	{
		public override string HelpInfo()
		{
			return "Quickly currency stars";
		}

		public override void Execute(string[] args)
		{
			_inventory.AddItem("Star", 10, "debug");
		}
	}

}
