/*
 * Rolls the collection reward for one opponent many times and tallies how often each bundle comes
 * up, so the observed counts can be compared with the configured rates. Rolls that return no
 * bundle are counted under the key "null".
 */
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.Console;
using LanvaTia.GameKit.Collection;

[Category("Feature", "Opponnent")]
[Alias("TestBonus")]
public class OpponentTestBonusCommand : DebugConsoleCommand
{
    [Zenject.Inject] protected GameData _gameData;
    [Zenject.Inject] protected CollectionRewardManager _collectionReward;

    public string character = "character_bearcules";
    public int times = 100;

    public OpponentTestBonusCommand()
    {
    }

    public override List<string> ValuesOf(string fieldName)
    {
        // Supplies the console's choices for the character field from the opponent set; any other
        // field gets null.
        if (fieldName == "character") 
        {
            var opponentCharacterSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
            return opponentCharacterSet.opponentCharacters.Select(x => x.id).ToList();
        }
        return null;
    }

    public override void Execute(string[] args)
    {
        var opponentCharacterSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
        var opponent = opponentCharacterSet.opponentCharacters.FirstOrDefault(x => x.id == character);

        System.Collections.Generic.Dictionary<string, int> reward = new System.Collections.Generic.Dictionary<string, int>();
        reward.Add("null", 0);
        foreach (var bundle in opponent.rewardBundleIds)
        {
            // The tally starts at zero for every configured bundle. Add throws if two bundles
            // share an id or if one is itself named "null".
            reward.Add(bundle.id, 0);
        }

        for (int i = 0; i < times; ++i)
        {
            var bundle = _collectionReward.GetCollectionRewardForOpponent(character);
            if (bundle == null)
            {
                bundle = new Hearts.OpponentRewardBundle()
                {
                    id = "null",
                    rate = 0.0f
                };
            } 

            // A rolled id missing from the tally would make this indexer throw
            // KeyNotFoundException.
            reward[bundle.id] += 1;
        }

        // resolve the configured rate for each rolled bundle
        foreach(var pair in reward)
        {
            var value = opponent.rewardBundleIds.FirstOrDefault(x => x.id == pair.Key);
            if (value == null)
            {
                // The no-bundle share is whatever the configured rates leave: rates of 0.2 and 0.3
                // give 1 - 0.5 = 0.5.
                var noneRate = 1 - opponent.rewardBundleIds.Sum(x => x.rate);
                value = new Hearts.OpponentRewardBundle()
                {
                    id = "null",
                    rate = noneRate
                };
            }
        }
    }

    public override string HelpInfo()
    {
        return "Test probability of bonus chests for opponents";
    }
}
