/*
 * Console command that toggles a feature item. ValuesOf turns each id starting with "feature_"
 * into a title-cased display name. Execute turns the chosen name back into the id, then adds one
 * of it when PlayerStorage lacks it or removes it when present.
 */
using System;
using System.Globalization;
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;
using System.Linq;

[Category("Feature", "Inventory")]
[Alias("Feature")]
public class InventoryFeatureCommand : DebugConsoleCommand
{
    public string ItemId;
    [Inject] protected PlayerStorage _inventory;
    [Inject] protected GameData _gamData;

    public override System.Collections.Generic.List<string> ValuesOf(string fieldName)
    {
        if (fieldName == "ItemId")
        {
            var config = _gamData.GetGlobalData<VirtualGoodsConfig>();
            TextInfo textInfo = new CultureInfo("en-US", false).TextInfo;
            // Example: "feature_daily_bonus" loses its prefix, becomes "daily bonus", then "Daily
            // Bonus". The list is ordered by raw id, not by display name.
            return config.virtualGoods.Where(x => x.ItemId.StartsWith("feature_")).OrderBy(x => x.ItemId).Select(x => {
                string i = x.ItemId;
                i = i.Substring("feature_".Length).Replace("_", " ");
                i = textInfo.ToTitleCase(i);
                return i; }).ToList();
        }

        return null;
    }
    
    public override string HelpInfo()
    {
        return "On/Off feature";
    }
    
    public override void Execute(string[] args)
    {
        if (!string.IsNullOrEmpty(ItemId))
        {
            // Reverses the display name, so "Daily Bonus" becomes "feature_daily_bonus". The field
            // itself is overwritten and keeps the full id after the call.
            ItemId = "feature_" + ItemId.Replace(" ", "_").ToLower();
            var inventoryItem = _inventory.GetItemWithId(ItemId);
            if (inventoryItem == null)
            {
                _inventory.AddItem(ItemId, 1, "debug");
            }
            else
            {
                _inventory.RemoveItem(ItemId);
            }
        }
    }
}
