using System;
using System.Linq;
using LanvaTia.GameKit.InventoryManagement;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Inventory", "Card Theme")]
	[Alias("Unlock Theme")]
	public class UnlockCardThemeCommand : DebugConsoleCommand
	{
		[Zenject.Inject]
		private CardThemeManager _cardThemeManager;

		[Zenject.Inject]
		private PlayerStorage _playerStorage;

		public string themeId;

		public override System.Collections.Generic.List<string> ValuesOf(string fieldName)
		{
			return _cardThemeManager.ThemesLocked.Select(theme => theme.ItemId).ToList();
		}

		public override string HelpInfo()
		{
			return _cardThemeManager.Info;
		}

		public override void Execute(string[] args)
		{
			var findTheme = _cardThemeManager.ThemesLocked.FirstOrDefault(x => (x.itemId == themeId));
			if(findTheme != null)
			{
				_playerStorage.AddItem(themeId, 1f, "debug");
			}
		}
	}
#endif
}
