/*
 * Tracks which mission occupies each numbered slot, with a matching set of slots for missions just
 * completed. Initialize creates keys 0 to n-1 in both maps with null values. The other methods
 * keep those keys and only swap values, so slot numbers stay stable for the index-based calls from
 * MissionManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.GameKit.Achievement.Mission
{
    public class MissionRewardManager
    {
        private Dictionary<int, BaseAchievement> _activeMission = new Dictionary<int, BaseAchievement>();
        private Dictionary<int, BaseAchievement> _completedMission = new Dictionary<int, BaseAchievement>();

        public MissionRewardManager()
        {

        }

        public Dictionary<int, BaseAchievement> ActiveMission
        {
            // Returns the live map. MissionManager reads and edits slots through it.
            get { return _activeMission; }
        }

        public Dictionary<int, BaseAchievement> CompletedMission
        {
            get { return _completedMission; }
        }

        /// <summary>
        /// Must run before the slot methods, which do nothing or throw when a key is missing. For
        /// example, 3 gives slots 0, 1 and 2, all empty.
        /// </summary>
        public void Initialize(int numActiveMission)
        {
            _activeMission.Clear();
            _completedMission.Clear();

            for(int i = 0;i<numActiveMission;i++)
            {
                _activeMission.Add(i, null);
                _completedMission.Add(i, null);
            }
        }

        public void ClearActiveMission()
        {
            // Indexes by count; the keys stay contiguous from 0, as a removed slot is set to null.
            for (int i = 0, cnt = _activeMission.Count; i < cnt; i++)
            {
                _activeMission[i] = null;
            }
        }

        public void AddMissionToSlot(int slot, BaseAchievement mission)
        {
            // Slots out of range, including -1, are ignored.
            if (slot < 0 || slot >= _activeMission.Count)
                return;

            _activeMission[slot] = mission;
        }

        /// <summary>
        /// Fills the lowest-numbered empty slot. If every slot is full, the mission is not placed.
        /// </summary>
        public void AddActiveMission(BaseAchievement mission)
        {
            for(int i = 0; i < _activeMission.Count; i++)
            {
                BaseAchievement currentActive = _activeMission[i];
                if (currentActive == null)
                {
                    _activeMission[i] = mission;
                    return;
                }
            }
        }

        public void RemoveMissionAtSlot(int slotIndex)
        {
            if (_activeMission.ContainsKey(slotIndex))
                _activeMission[slotIndex] = null;
        }

        public void CompleteMission(int index)
        {
            // Throws if the slot key does not exist.
            BaseAchievement completedMission = _activeMission[index];
            _completedMission[index] = completedMission;

            _activeMission[index] = null;
        }

        /// <summary>
        /// Calls UpdateOldValue on the missions still in slots, then empties every completed slot
        /// while keeping its key.
        /// </summary>
        public void ClearCompleteMission()
        {
            foreach (KeyValuePair<int, BaseAchievement> entry in _activeMission)
            {
                if (entry.Value != null)
                {
                    entry.Value.UpdateOldValue();
                }
            }

            for (int i = 0, cnt = _completedMission.Count; i < cnt; i++)
            {
                _completedMission[i] = null;
            }
        }
    }
}
