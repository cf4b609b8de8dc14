/*
 * Hidden console command in the Feature and Iap categories. Execute fetches the PlayerInventory
 * profile data from the injected GameData, and HelpInfo returns its usage line.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

[Category("Feature", "Iap")]
[Alias("Info")]
[Hide]
public class IapInfo : DebugConsoleCommand
{
    [Inject] private GameData _gameData;
    [Inject] private GameItemDatabase _itemDatabase;

    public override void Execute(string[] args)
    {
        var inventory = _gameData.GetProfileData<PlayerInventory>();
    }

    public override string HelpInfo()
    {
        return "Use to handle IAP in-game" +
               "\n'iap.info' to view current iap had been buyed";
    }
}
