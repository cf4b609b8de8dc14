/*
 * Console commands that grant or withdraw the opponent-select feature item in the player's
 * inventory; grants are tagged with the source "debug".
 */
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;

[Category("Feature", "Opponnent")]
[Alias("On")]
class OpponentSelectOnCommand : DebugConsoleCommand
{
    [Zenject.Inject]
    PlayerStorage _inventory;
    [Zenject.Inject]
    GameItemDatabase _database;

    public override void Execute(string[] arg)
    {
        var items = _database.GetItemWithType("GameFeature");
        foreach (var item in items)
        {
            // A grant needs the item to exist among the GameFeature items and CheckPurchaseItem to
            // report it as not yet purchased; the loop stops at the first match.
            if (item.ItemId == "feature_opponent_select")
            {
                if (!_inventory.CheckPurchaseItem("feature_opponent_select"))
                {
                    _inventory.AddItem("feature_opponent_select", 1, "debug");
                }
                break;
            }
        }
    }

    public override string HelpInfo()
    {
        return "Opponent select command go to opponent scene add ";
    }
}

[Category("Feature", "Opponnent")]
[Alias("Off")]
class OpponentSelectOffCommand : DebugConsoleCommand
{
    [Zenject.Inject]
    PlayerStorage _inventory;
    [Zenject.Inject]
    GameItemDatabase _database;

    public override void Execute(string[] arg)
    {
        // Removal is unconditional and does not consult the database.
        _inventory.RemoveItem("feature_opponent_select");
    }

    public override string HelpInfo()
    {
        return "Opponent select command go to opponent scene remove";
    }
}
