/*
 * Console command that writes a compact inventory listing through DebugConsole.LogNote, one line
 * per PlayerStorage item.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using Zenject;

[Category("Feature", "Inventory")]
[Alias("InfoSimple")]
public class InventoryInfoSimpleCommand : DebugConsoleCommand
{
	[Inject] private PlayerStorage _inventory;
    
    public override string HelpInfo()
    {
        return "Get current information of our inventory";
    }

    public override void Execute(string[] args)
    {
        // Builds one "id: quantity" line per item.
        var allItems = _inventory.GetAllItems();
        // Each item prepends a newline, so the note starts with a line break. With no items, an
        // empty note is logged.
        var result = string.Empty;
        foreach (var inventoryItem in allItems)
        {
            result += "\n" + inventoryItem.ItemId + ": " + inventoryItem.Quantity;
        }
        DebugConsole.LogNote(result);
        
    }
}
