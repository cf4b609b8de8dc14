/*
 * Console command that prints item records from the injected GameItemDatabase between a header and
 * an end marker. It shows either every item or only those of the type named in ItemType.
 */
using LanvaTia.Console;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

[Category("Feature")]
[Alias("Item Show")]
public class ItemShowCommand : DebugConsoleCommand
{
    [Inject] private GameItemDatabase _itemDatabase;
    public string ItemType;
    public override string HelpInfo()
    {
        return string.Format(
            "If 'ItemType' left empty than it will get all the item otherwise it will get only item of that type");
    }

    public override void Execute(string[] args)
    {
        // An empty ItemType lists the whole database; otherwise only items of that type are
        // listed.
        if (string.IsNullOrEmpty(ItemType))
        {
            var result = "=====ITEM DATABASE====\n\n";
            // Each item is rendered by its ToString followed by a newline.
            var allItems = _itemDatabase.GetListItemDetail;
            foreach (var item in allItems)
            {
                result += item.ToString();
                result += "\n";
            }

            result += "\n=======END=======";
            DebugConsole.LogNote(result);
        }
        else
        {
            var result = "=====ITEM DATABASE====\n\n";
            // ItemType is passed through as a plain string. The output framing matches the full
            // listing, so only the source of the items differs.
            var items = _itemDatabase.GetItemWithType(ItemType);
            foreach (var item in items)
            {
                result += item.ToString();
                result += "\n";
            }

            result += "\n=======END=======";
            DebugConsole.LogNote(result);
        }
    }
}
