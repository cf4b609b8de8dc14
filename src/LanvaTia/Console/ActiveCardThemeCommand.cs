using System;
using System.Linq;
using LanvaTia.App.Core.Data;

namespace LanvaTia.Console
{
#if UNITY_EDITOR || ENABLE_LOGGER
	[Category("Feature", "Inventory", "Card Theme")]
	[Alias("Active Theme")]
	public class ActiveCardThemeCommand : DebugConsoleCommand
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
			_cardThemeManager.ActiveTheme(themeId);
		}
	}
#endif
}
