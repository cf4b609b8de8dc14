/*
 * Decides which enabled missions the current player may not receive, and appends their names to an
 * exclusion list that rolls then skip. A mission is excluded in three cases: it is a completed
 * one-time mission, its opponentId or modeId goal names an item missing from the player's storage,
 * or one of its item requirements fails.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.GameKit.InventoryManagement;

namespace LanvaTia.GameKit.Achievement.Mission
{
    public class MissionFilter
    {
        private MissionDatabase _database;
        private PlayerStorage _playerStorage;

        public MissionFilter(MissionDatabase database, PlayerStorage playerStorage)
        {
            _database = database;
            _playerStorage = playerStorage;
        }

        /// <summary>
        /// Only appends to excludeMissionNames and never clears it, so names already there stay.
        /// The list is changed in place, so ref is not needed.
        /// </summary>
        public void Filter(ref List<string> excludeMissionNames, List<string> completedOnetimeMissionName)
        {
            List<Mission> missions = _database.GetEnableMissions;
            
            foreach (Mission mission in missions)
            {
                if (completedOnetimeMissionName.Contains(mission.Name))
                {
                    excludeMissionNames.Add(mission.Name);
                    continue;
                }
                
                string itemKey = string.Empty;
                // opponentId takes precedence; modeId is checked only when there is no opponentId
                // goal.
                if (mission.Goal.ContainsKey(MissionObjectKeys.opponentId.ToString()))
                {
                    itemKey = MissionObjectKeys.opponentId.ToString();
                }
                else if(mission.Goal.ContainsKey(MissionObjectKeys.modeId.ToString()))
                {
                    itemKey = MissionObjectKeys.modeId.ToString();
                }

                bool isSkip = false;

                if (!string.IsNullOrEmpty(itemKey))
                {
                    string itemId = mission.Goal[itemKey];
                    InventoryItem item = _playerStorage.GetItemWithId(itemId);
                    // A missing item excludes the mission. isSkip is set only when this call adds
                    // the name, so a name that was already excluded falls through to the
                    // requirement checks.
                    if (item == null)
                    {
                        if (!excludeMissionNames.Contains(mission.Name))
                        {
                            excludeMissionNames.Add(mission.Name);
                            isSkip = true;
                        }
                    }
                }

                if (isSkip)
                {
                    continue;
                }

                // Every requirement is checked with no early exit, and a single failure is enough
                // to exclude the mission.
                if (mission.Requirement != null && mission.Requirement.Count > 0)
                {
                    bool valid = true;
                    foreach (MissionRequirement requirement in mission.Requirement)
                    {
                        // With a positive quantity, a requirement of 5 fails when 3 are owned.
                        // With zero or a negative quantity, the check fails when the item is
                        // already purchased.
                        if (requirement.itemQuantityRequire > 0)
                        {
                            float quantity = _playerStorage.GetQuantityForItem(requirement.itemIdRequire);

                            if (quantity < requirement.itemQuantityRequire)
                            {
                                valid = false;
                            }
                        }
                        else
                        {
                            if(_playerStorage.CheckPurchaseItem(requirement.itemIdRequire))
                            {
                                valid = false;
                            }
                        }
                    }

                    if(!valid)
                    {
                        excludeMissionNames.Add(mission.Name);
                    }
                }
            }
        }
    }
}
