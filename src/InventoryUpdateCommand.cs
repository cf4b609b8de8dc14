/*
 * Hidden console command that passes AddQuantiy for ItemId straight to PlayerStorage.AddItem with
 * source "debug", so a negative value lowers the count. ValuesOf offers item ids from
 * VirtualGoodsConfig.
 */
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

[Category("Feature", "Inventory")]
[Alias("Update")]
[Hide]
public class InventoryUpdateCommand : DebugConsoleCommand
{
	public string ItemId;
	public int AddQuantiy;
    
	[Inject] private GameItemDatabase _itemDatabase;
	[Inject] private PlayerStorage _inventory;
	[Inject] private GameData _gamData;

	public override System.Collections.Generic.List<string> ValuesOf(string fieldName)
	{
		// Other field names return null. The id list is rebuilt from global data on each call.
		if (fieldName == "ItemId")
		{
			var config = _gamData.GetGlobalData<VirtualGoodsConfig>();
			return config.virtualGoods.Select(x => x.ItemId).ToList();
		}

		return null;
	}

	public override string HelpInfo()
	{
		return "Update quantity of current item in our inventory.Can be negative";
	}

	public override void Execute(string[] args)
	{
		// A null or empty ItemId makes the command do nothing.
		if (!string.IsNullOrEmpty(ItemId))
		{
			_inventory.AddItem(ItemId, AddQuantiy, "debug");
		}
	}
}
