#if ENABLE_DEBUG_CONSOLE
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.StarMap;
using Zenject;

namespace LanvaTia.Console
{
	[Category("StarMap")]
	[Alias("Add a star")]
	public class StarMapAddStarCommand : DebugConsoleCommand
	{
		[Inject] private PlayerStorage _inventory;

		public override void Execute( string[] args)
		{
			_inventory.AddItem(StarMapSystem.STAR_ID, 1f, "debug");
		}
		public override string HelpInfo()
		{
			return "Add a star before reaching starmap";
        }
    }


	[Category("StarMap")]
	[Alias("Add Numer star")]
    public class StarMapNumberStarCommand : DebugConsoleCommand
	{
		[Inject] private PlayerStorage _inventory;

		public int Number = 5;

        public override void Execute(string[] args)
        {
            _inventory.AddItem(StarMapSystem.STAR_ID, (float)Number, "debug");
        }
        public override string HelpInfo()
        {
            return "Add a Number of stars";
        }
    }

	[Category("StarMap")]
	[Alias("Add 100 star")]
	public class StarMap100StarCommand : DebugConsoleCommand
	{
		[Inject] private PlayerStorage _inventory;

		public override void Execute( string[] args)
		{
			_inventory.AddItem(StarMapSystem.STAR_ID, 100f, "debug");
		}
		public override string HelpInfo()
		{
			return "Add 100 star before reaching starmap";
        }
    }

	[Category("StarMap")]
	[Alias("Complete Map")]
	public class StarMapCompleteCommand : DebugConsoleCommand
	{
		[Inject] private PlayerStorage _inventory;
		[Inject] private StarMapSystem _starMap;
		[Inject] private GameData _gameData;

		public override void Execute(string[] args)
		{
			ConstellationModel model = _starMap.InProcessConstellation;
			model.CurrentNode = model.TotalNodes-1;
			_inventory.AddItem(StarMapSystem.STAR_ID, 1f, "debug");
		}
		public override string HelpInfo()
		{
			return "Complete current star map";
		}
	}

	[Category("StarMap")]
	[Alias("Set Level")]
	public class StarMapSetLevelCommand : DebugConsoleCommand
	{
		[Inject] private PlayerStorage _inventory;
		[Inject] private StarMapSystem _starMap;
		[Inject] private GameData _gameData;

		public int level;

		public override void Execute(string[] args)
		{
			_starMap.UserStarMap.level = level;
			_gameData.SaveProfileData();
		}

		public override string HelpInfo()
		{
			return "Set Star Map Level";
		}
	}
}

#endif
