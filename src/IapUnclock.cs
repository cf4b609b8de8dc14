/*
 * Hidden Iap console command, aliased Unclock, that fetches the PlayerInventory profile data and
 * then calls SaveProfileData on the injected GameData to persist the profile.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

[Category("Feature", "Iap")]
[Alias("Unclock")]
[Hide]
public class IapUnclock : DebugConsoleCommand
{
    [Inject] private GameData _gameData;

    public override void Execute(string[] args)
    {
        var inventory = _gameData.GetProfileData<PlayerInventory>();
        
        _gameData.SaveProfileData();
    }

    public override string HelpInfo()
    {
        return "Use to handle IAP in-game" +
               "\n'iap.unlock' to unlock all the iap item\n";
    }
}
