/*
 * A console command that logs the card theme manager's info text and offers the item ids of locked
 * themes as choices for its fields.
 */
using System.Collections.Generic;
using System.Linq;

using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.GameKit.Match.GameMode;

using Zenject;

namespace LanvaTia.Console
{
	[Alias("Print")]
	[Category(new string[] { "Feature", "Inventory", "Card Theme" })]
	public class PrintCardThemeCommand : DebugConsoleCommand
	{
		[Inject] private CardThemeManager _cardThemeManager;
		
		// The field name is ignored: every field gets the same list of locked theme ids.
		public override List<string> ValuesOf(string fieldName)
		{
			return _cardThemeManager.ThemesLocked.Select(theme => theme.ItemId).ToList();
		}
		
		public override string HelpInfo()
		{
			return "Print Card Theme Info";
		}
		
		public override void Execute(string[] args)
		{
			DebugConsole.LogNote(_cardThemeManager.Info);
		}
	}
}
