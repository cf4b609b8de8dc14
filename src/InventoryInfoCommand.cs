/*
 * Console command that dumps every item from the injected PlayerStorage as pretty-printed JSON
 * through TinyJSON and writes the text with DebugConsole.LogNote.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using Zenject;

[Category("Feature", "Inventory")]
[Alias("Info")]
public class InventoryInfoCommand : DebugConsoleCommand
{
	[Inject] private PlayerStorage _inventory;
    
    public override string HelpInfo()
    {
        return "Get current information of our inventory";
    }

    public override void Execute(string[] args)
    {
        DebugConsole.LogNote(TinyJSON.JSON.Dump(_inventory.GetAllItems(), TinyJSON.EncoderOptions.PrettyPrint));
	}
}
