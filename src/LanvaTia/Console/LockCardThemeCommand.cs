using System;
using LanvaTia.TrickBasedCardGame;
using System.Linq;
using LanvaTia.GameKit.InventoryManagement;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Inventory", "Card Theme")]
	[Alias("Lock Theme")]
	public class LockCardThemeCommand : DebugConsoleCommand
	{
		[Zenject.Inject]
		private CardThemeManager _cardThemeManager;

		public string themeId;

		public override System.Collections.Generic.List<string> ValuesOf(string fieldName)
		{
			return _cardThemeManager.ThemesUnlocked.Select(theme => theme.ItemId).ToList();
		}

		public override string HelpInfo()
		{
			return _cardThemeManager.Info;
		}

		public override void Execute(string[] args)
		{
			_cardThemeManager.LockTheme(themeId);
		}
	}
#endif
}
