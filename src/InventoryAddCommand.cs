/*
 * Console command that adds Quantity of ItemId to the injected PlayerStorage with the source tag
 * "debug". ValuesOf supplies the selectable item ids from the VirtualGoodsConfig global data.
 */
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

[Category("Feature", "Inventory")]
[Alias("Add Item")]
public class InventoryAddCommand : DebugConsoleCommand
{
	public string ItemId;
	public int Quantity;
	
	[Inject] private GameItemDatabase _itemDatabase;
	[Inject] private PlayerStorage _inventory;
	[Inject] private GameData _gamData;

	public override System.Collections.Generic.List<string> ValuesOf(string fieldName)
	{
		// Only the ItemId field has a value list; every other field name gets null.
		if (fieldName == "ItemId")
		{
			var config = _gamData.GetGlobalData<VirtualGoodsConfig>();
			return config.virtualGoods.Select(x => x.ItemId).ToList();
		}

		return null;
	}

	public override string HelpInfo()
	{
		return "Add new item into our inventory";
	}

	public override void Execute(string[] args)
	{
		// A null or empty ItemId skips the call, so nothing is added.
		if (!string.IsNullOrEmpty(ItemId))
		{
			_inventory.AddItem(ItemId, Quantity, "debug");
		}
	}
}
