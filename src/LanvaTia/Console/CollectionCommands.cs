using System;
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Collection;
using LanvaTia.GameKit.Collection.Model;
using LanvaTia.GameKit.InventoryManagement;
using Zenject;

namespace LanvaTia.Console
{
	public abstract class CollectionCommand : DebugConsoleCommand
	{
		[Inject]
		protected GameData _gameData;
		[Inject]
		protected CollectionManager _collectionManager;
		[Inject]
		protected PlayerStorage _playerStorage;

		protected CollectionCommand()
		{
		}

		public override void Execute(string[] args)
		{
		}

		public override string HelpInfo()
		{
			return string.Empty;
		}
	}

	[Category("Feature", "Collection")]
	[Alias("Info")]
	public class CollectionInfoCommand : CollectionCommand
	{
		public override string HelpInfo()
		{
			return "Get current information of our collection";
		}

		public override void Execute(string[] args)
		{
			var output = string.Empty;
			foreach (var item in _collectionManager.Inventory.GetActiveCollections)
			{
				output += string.Format("{0}: {1} {2:P0}", item.CollectionId, item.Type, item.Progress);
				foreach (var slot in item.Slots)
				{
					output += string.Format(" {0} {1}/{2}", slot.Id, slot.Current, slot.Quantity);
				}
				output += "\n";
			}
			DebugConsole.LogNote(output);
		}
	}

	[Category("Feature", "Collection")]
	[Alias("Info Database")]
	public class CollectionInfoDBCommand : CollectionCommand
	{
		public override string HelpInfo()
		{
			return "Get current information of our collection";
		}

		public override void Execute(string[] args)
		{
			DebugConsole.LogNote(_collectionManager.Database.ToString());
		}
	}

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("Unlock")]
	public class CollectionUnlockCommand : CollectionCommand
	{
		public string CollectionUnlockId;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "CollectionUnlockId")
			{
				return new List<string>(_collectionManager.Database.GetListItemId);
			}
			return null;
		}

		public override string HelpInfo()
		{
			return "Active the specific collection";
		}

		public override void Execute(string[] args)
		{
			_collectionManager.ActiveCollection(CollectionUnlockId);
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("Lock")]
	public class CollectionLockCommand : CollectionCommand
	{
		public string CollectionLockId;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "CollectionLockId")
			{
				return new List<string>(_collectionManager.Database.GetListItemId);
			}
			return null;
		}

		public override string HelpInfo()
		{
			return "De-Active the specific collection";
		}

		public override void Execute(string[] args)
		{
			_collectionManager.DeactiveCollection(CollectionLockId);
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("UnlockAll")]
	public class CollectionUnlockAllCommand : CollectionCommand
	{
		public override string HelpInfo()
		{
			return "Active all collections";
		}

		public override void Execute(string[] args)
		{
			List<CollectionGroup> groups = _gameData.GetGlobalData<CollectionConfig>().collection;
			foreach (var item in groups)
			{
				_collectionManager.ActiveCollection(item.Id);
			}
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("LockAll")]
	public class CollectionLockAllCommand : CollectionCommand
	{
		public override string HelpInfo()
		{
			return "De-Active all collections";
		}

		public override void Execute(string[] args)
		{
			List<CollectionGroup> groups = _gameData.GetGlobalData<CollectionConfig>().collection;
			foreach (var item in groups)
			{
				_collectionManager.DeactiveCollection(item.Id);
			}
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("Complete")]
	public class CollectionCompleteCommand : CollectionCommand
	{
		public string CollectionId;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "CollectionId")
			{
				return new List<string>(_collectionManager.Database.GetListItemId);
			}
			return null;
		}

		public override string HelpInfo()
		{
			return "Active the specific collection";
		}

		public override void Execute(string[] args)
		{
			_collectionManager.CompleteCollection(CollectionId);
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("CompleteAll")]
	public class CollectionCompleteAllCommand : CollectionCommand
	{
		public override string HelpInfo()
		{
			return "complete all collections";
		}

		public override void Execute(string[] args)
		{
			List<CollectionGroup> groups = _gameData.GetGlobalData<CollectionConfig>().collection;
			foreach (var item in groups)
			{
				_collectionManager.CompleteCollection(item.Id);
			}
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("Reset")]
	public class CollectionResetCommand : CollectionCommand
	{
		public string CollectionId;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "CollectionId")
			{
				return new List<string>(_collectionManager.Database.GetListItemId);
			}
			return null;
		}

		public override string HelpInfo()
		{
			return "Reset the specific collection";
		}

		public override void Execute(string[] args)
		{
			var item = _collectionManager.Inventory.GetActiveCollection(CollectionId);
			if (item != null)
			{
				foreach (var slot in item.Slots)
				{
					slot.Current = 0;
				}
			}
			_gameData.SaveProfileData();
		}
	}
#endif

#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Collection")]
	[Alias("ResetAll")]
	public class CollectionResetAllCommand : CollectionCommand
	{
		public override string HelpInfo()
		{
			return "Reset all collections";
		}

		public override void Execute(string[] args)
		{
			var items = _collectionManager.Inventory.GetActiveCollections;
			foreach (var item in items)
			{
				foreach (var slot in item.Slots)
				{
					slot.Current = 0;
				}
			}
			_gameData.SaveProfileData();
		}
	}
#endif

	[Category("Feature", "Collection")]
	[Alias("Get All item require for collection")]
	public class CollectionGetItemRequireCommand : CollectionCommand
	{
		public string CollectionId;

		public override List<string> ValuesOf(string fieldName)
		{
			if (fieldName == "CollectionId")
			{
				return new List<string>(_collectionManager.Database.GetListItemId);
			}
			return null;
		}

		public override string HelpInfo()
		{
			return "Active the specific collection";
		}

		public override void Execute(string[] args)
		{
			var item = _collectionManager.Inventory.GetActiveCollection(CollectionId);
			if (item != null)
			{
				foreach (var slot in item.Slots)
				{
					_playerStorage.AddItem(slot.Id, slot.Quantity, "debug");
				}
			}
		}
	}
}
