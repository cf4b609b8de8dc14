/*
 * Hidden Iap console command that fetches the PlayerInventory profile data from GameData and
 * clears its purchases through RemoveAllPurchase. It takes no arguments.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

[Category("Feature", "Iap")]
[Alias("Reset")]
[Hide]
public class IapReset : DebugConsoleCommand
{
    [Inject] private GameData _gameData;

    public override void Execute(string[] args)
    {
        var inventory = _gameData.GetProfileData<PlayerInventory>();

        inventory.RemoveAllPurchase();
    }

    public override string HelpInfo()
    {
        return "Use to handle IAP in-game" +
               "\n'iap.reset' to remove all buyed iap item\n";
    }
}
