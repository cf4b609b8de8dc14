/*
 * Graph action that fixes up to three opponents in the saved opponent-selection profile. It clears
 * earlier choices, marks the selection as spun, and for each configured name found in the global
 * OpponentCharacterSet stores it in slot 0, 1 or 2 with the id of its collection reward, then
 * saves the profile. The action finishes whether or not this succeeds.
 */
using System;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;
using LanvaTia.GameKit.Collection;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Character/Set Opponents", "Set opponents")]
	[ActionInfo("Set characters as opponents")]
	public class ActionSetOpponents : GraphBaseAction
	{
	    [Inject]
	    protected PlayerStorage _inventory;
	    [Inject]
	    protected GameItemDatabase _database;
	    [Inject]
	    protected App.Core.Data.GameData _gameData;

	    [Inject]
	    protected CollectionRewardManager _collectionReward;
        
        public string character1;
        public string character2;
        public string character3;

		public override void OnEnter()
		{
            base.OnEnter();

            // Any exception inside this block is caught and ignored: later slots are not filled
            // and the profile is not saved, yet Finish below still runs.
            try
            {
                var opponent = _gameData.GetProfileData<OpponentSelectData>();
                // Clearing first means slots whose names are not found stay empty instead of
                // keeping older picks.
                opponent.choosenOpponent.Clear();
                opponent.isSpinned = true;
                var charSet = _gameData.GetGlobalData<Hearts.OpponentCharacterSet>();

                Hearts.OpponentCharacter char1 = charSet.Find(character1);
                if (char1 != null)
                {
                    // An opponent without a collection reward is stored with an empty reward id.
                    var rewardId = string.Empty;
                    var reward = _collectionReward.GetCollectionRewardForOpponent(char1.id, false);
                    if (reward != null)
                    {
                        rewardId = reward.id;
                    }

                    // The slot key is fixed per field: character1 goes to 0, character2 to 1 and
                    // character3 to 2.
                    opponent.choosenOpponent.Add(0, new ChoosenOpponent(character1, rewardId, true));
                }

                Hearts.OpponentCharacter char2 = charSet.Find(character2);
                if (char2 != null)
                {
                    var rewardId = string.Empty;
                    var reward = _collectionReward.GetCollectionRewardForOpponent(char2.id, false);
                    if (reward != null)
                    {
                        rewardId = reward.id;
                    }

                    opponent.choosenOpponent.Add(1, new ChoosenOpponent(character2, rewardId, true));
                }

                Hearts.OpponentCharacter char3 = charSet.Find(character3);
                if (char3 != null)
                {
                    var rewardId = string.Empty;
                    var reward = _collectionReward.GetCollectionRewardForOpponent(char3.id, false);
                    if (reward != null)
                    {
                        rewardId = reward.id;
                    }

                    opponent.choosenOpponent.Add(2, new ChoosenOpponent(character3, rewardId, true));
                }
                _gameData.SaveProfileData();
            }
            catch (Exception)
            {
            }
			Finish();
		}
	}
}
