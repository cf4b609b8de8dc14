/*
 * Console command that takes Quantiy of ItemId out of the injected PlayerStorage by adding the
 * negated amount with source "debug". ValuesOf lists item ids from VirtualGoodsConfig.
 */
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

[Category("Feature", "Inventory")]
[Alias("Remove")]
public class InventoryRemoveCommand : DebugConsoleCommand
{
	public string ItemId;
	public int Quantiy;
    
	[Inject] private GameItemDatabase _itemDatabase;
	[Inject] private PlayerStorage _inventory;
	[Inject] private GameData _gamData;

	public override System.Collections.Generic.List<string> ValuesOf(string fieldName)
	{
		if (fieldName == "ItemId")
		{
			var config = _gamData.GetGlobalData<VirtualGoodsConfig>();
			return config.virtualGoods.Select(x => x.ItemId).ToList();
		}

		return null;
	}

	public override string HelpInfo()
	{
		return string.Empty;
	}

	public override void Execute(string[] args)
	{
		if (!string.IsNullOrEmpty(ItemId))
		{
			// Negation means a Quantiy of 5 passes -5, while a negative Quantiy passes a positive
			// amount. Nothing runs when ItemId is empty.
			_inventory.AddItem(ItemId, -Quantiy, "debug");
		}
	}
}
