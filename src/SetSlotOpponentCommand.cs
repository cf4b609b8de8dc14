/*
 * Debug commands for the opponent-select slots and opponent ownership. One fills up to three slots
 * in the profile's OpponentSelectDataCheat, each with a chosen character and a freshly rolled
 * reward bundle. Another resets that data. A third adds every opponent from the global character
 * set to the inventory, and the last removes owned opponents that are not in the default
 * inventory. The slot commands persist through SaveProfileData; the inventory commands call only
 * PlayerStorage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;

[Category("Feature", "Opponnent")]
[Alias("SetSlots")]
public class OpponentSelectSetSlotCommand : DebugConsoleCommand
{
    /// <summary>
    /// Offered as the first choice for every character field.
    /// </summary>
    private const string None = "None";

    [Zenject.Inject] private PlayerStorage _inventory;
    [Zenject.Inject] private GameItemDatabase _database;
    [Zenject.Inject] private GameData _gameData;
    [Zenject.Inject] private LanvaTia.GameKit.Collection.CollectionRewardManager _collectionReward;


    public string character1 = null;
    public string character2 = null;
    public string character3 = null;

    public override List<string> ValuesOf(string fieldName)
    {
        // The same list serves all three character fields: the opponents returned by
        // GetOpponentForItem, with None inserted at index 0.
        var characterResult = _inventory.GetOpponentForItem();
        characterResult.Insert(0, None);
        return characterResult;
    }


    public override void Execute(string[] args)
    {
        // An exception at any step skips the remaining slots and the save, and nothing is
        // reported.
        try
        {
            var opponentSelectData = _gameData.GetProfileData<OpponentSelectDataCheat>();
            // Clearing first means every run starts from empty slots, so each Add below meets a
            // fresh key, and slots whose character is not found stay empty.
            opponentSelectData.choosenOpponent.Clear();

            var opponentSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();

            var opponent1 = opponentSet.Find(character1);
            if (opponent1 != null)
            {
                var bundleId = string.Empty;
                var bundle = _collectionReward.GetCollectionRewardForOpponent(opponent1.id);
                // A null roll leaves the bundle id as an empty string rather than null.
                if (bundle != null)
                {
                    bundleId = bundle.id;
                }

                // Slot keys are 0, 1 and 2 for character1, character2 and character3, and the
                // stored id is the field value as typed.
                opponentSelectData.choosenOpponent.Add(0, new ChoosenOpponent(character1, bundleId, true));
            }

            var opponent2 = opponentSet.Find(character2);
            if (opponent2 != null)
            {
                var bundleId = string.Empty;
                var bundle = _collectionReward.GetCollectionRewardForOpponent(opponent2.id);
                if (bundle != null)
                {
                    bundleId = bundle.id;
                }

                opponentSelectData.choosenOpponent.Add(1, new ChoosenOpponent(character2, bundleId, true));
            }

            var opponent3 = opponentSet.Find(character3);
            if (opponent3 != null)
            {
                var bundleId = string.Empty;
                var bundle = _collectionReward.GetCollectionRewardForOpponent(opponent3.id);
                if (bundle != null)
                {
                    bundleId = bundle.id;
                }

                opponentSelectData.choosenOpponent.Add(2, new ChoosenOpponent(character3, bundleId, true));
            }

            _gameData.SaveProfileData();
        }
        catch (Exception)
        {
        }
    }

    public override string HelpInfo()
    {
        return "Set opponent for slots";
    }
}

[Category("Feature", "Opponnent")]
[Alias("ResetSlots")]
public class OpponentResetSlotCommand : DebugConsoleCommand
{
    [Zenject.Inject] private LanvaTia.App.Core.Data.GameData _gameData;

    public OpponentResetSlotCommand()
    {
    }

    public override void Execute(string[] args)
    {
        var opponentSelectData = _gameData.GetProfileData<OpponentSelectDataCheat>();
        // Reset runs before the save so that the cleared state is what gets written.
        opponentSelectData.Reset();
        _gameData.SaveProfileData();
    }

    public override string HelpInfo()
    {
        return "Reset all slot's characters";
    }
}

[Category("Feature", "Opponnent")]
[Alias("OpenAllChars")]
public class UnlockAllCharacterCommand : DebugConsoleCommand
{
    [Zenject.Inject]
    private PlayerStorage _inventory;
    [Zenject.Inject] private LanvaTia.App.Core.Data.GameData _gameData;

    public UnlockAllCharacterCommand()
    {
    }

    public override void Execute(string[] args)
    {
        var opponentSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
        foreach (var character in opponentSet.opponentCharacters)
        {
            // Each character gets a new item built from its id with the type name Opponent and
            // other fields at their defaults, and one of it is added with the source "debug".
            InventoryItem newItem = InventoryItem.Create(character.id, new RarityType(), UsageType.Consumable, new GameItemType() { TypeName = "Opponent" }, new GameItemMeta(), 0.0f);
            _inventory.AddItem(newItem, 1, "debug");
        }
    }

    public override string HelpInfo()
    {
        return string.Empty;
    }
}

[Category("Feature", "Opponnent")]
[Alias("CloseAllChars")]
public class LockAllCharacterCommand : DebugConsoleCommand
{
    [Zenject.Inject]
    private PlayerStorage _inventory;
    [Zenject.Inject]
    private GameItemDatabase _database;
    [Zenject.Inject] private LanvaTia.App.Core.Data.GameData _gameData;

    public LockAllCharacterCommand()
    {
    }

    public override void Execute(string[] args)
    {
        var characterResult = _inventory.GetOpponentForItem();
        var defaultCharIds = new List<string>();

        // Ids from every list in the default inventory are gathered, whatever their type, to
        // decide which owned opponents are kept.
        var rawData = _gameData.GetGlobalData<DefaultInventory>().data;
        foreach (var h in rawData)
        {
            foreach (var obj in h.Value)
            {
                defaultCharIds.Add(obj.ItemId);
            }
        }

        foreach(var charId in characterResult)
        {
            // Each id returned by GetOpponentForItem is removed unless it appears among the
            // default ids.
            if (!defaultCharIds.Contains(charId))
            {
                _inventory.RemoveItem(charId);
            }
        }
    }

    public override string HelpInfo()
    {
        return "Lock all except 3 default chars";
    }
}
