/*
 * Stores the player's mission state as profile data. It holds the active achievements keyed by
 * name, the last batch taken out as completed, the names of finished one-time missions, and the
 * names enabled at runtime. MissionManager adds rolled achievements here, asks which have
 * completed, then calls RemoveCompletedMissionFromActive to drop them. GetCompletedAchievement
 * marks an achievement Completed when its CheckAchievement passes.
 */
using System.Collections.Generic;
using UnityEngine;
using TinyJSON;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.Achievement.Mission
{
    public class MissionInventory : IProfileData
    {
        /// <summary>
        /// [Include] makes TinyJSON encode these private fields along with the profile.
        /// </summary>
        [Include]
        private Dictionary<string, BaseAchievement> _activeMission = new Dictionary<string, BaseAchievement>();
        [Include]
        private List<BaseAchievement> _completedMission = new List<BaseAchievement>();
        /// <summary>
        /// Names of one-time missions already completed. MissionFilter excludes these from rolls.
        /// </summary>
        [Include]
        public List<string> completedOnetimeMissionId = new List<string>();
        /// <summary>
        /// Names enabled through MissionManager.EnableMissionByName. Initialize re-applies them
        /// because the database is rebuilt from config.
        /// </summary>
        [Include]
        public List<string> enableMissionId = new List<string>();

        public MissionInventory()
        { }

        public List<BaseAchievement> CompletedMission
        {
            get { return _completedMission; }
        }

        public void AddMission(BaseAchievement mission)
        {
            if (mission == null)
                return;

            // Names are unique keys. A second achievement with the same name is ignored with a
            // warning, and the first one stays.
            if (!_activeMission.ContainsKey(mission.Name))
            {
                _activeMission.Add(mission.Name, mission);
            }
            else
            {
                Debug.LogWarningFormat("Mission {0} already added!!!", mission.Name);
            }
        }

        public void RemoveMission(BaseAchievement mission)
        {
            if (mission == null)
                return;

            _activeMission.Remove(mission.Name);
        }

        public void RemoveCompletedMissionFromActive()
        {
            // Replaces the completed list with the current batch, which also marks any newly
            // satisfied achievement Completed, then drops that batch from the active map.
            _completedMission = this.GetCompletedAchievement();
            foreach(BaseAchievement achievement in _completedMission)
            {
                _activeMission.Remove(achievement.Name);
            }
        }

        /// <summary>
        /// Calls UpdateOldValue on every achievement that is still active, then clears the last
        /// completed batch.
        /// </summary>
        public void CleanupCompletedMission()
        {
            foreach (KeyValuePair<string, BaseAchievement> entry in _activeMission)
            {
                entry.Value.UpdateOldValue();
            }
            _completedMission.Clear();
        }

        public List<BaseAchievement> GetCompletedAchievement()
        {
            List<BaseAchievement> completedMission = new List<BaseAchievement>();

            foreach (KeyValuePair<string, BaseAchievement> entry in _activeMission)
            {
                if (entry.Value.Completed)
                {
                    completedMission.Add(entry.Value);
                }
                else if (entry.Value.CheckAchievement())
                {
                    entry.Value.Completed = true;
                    completedMission.Add(entry.Value);
                }
               
            }

            return completedMission;
        }

        public BaseAchievement GetMission(string missionName)
        {
            if(_activeMission.ContainsKey(missionName))
            {
                return _activeMission[missionName];
            }
            return null;
        }

        /// <summary>
        /// Compares against the stored Category, which MissionFactory sets to the lowercased
        /// mission type.
        /// </summary>
        public BaseAchievement[] GetMissionWithCategory(string category)
        {
            List<BaseAchievement> selectList = new List<BaseAchievement>();
            foreach(KeyValuePair<string, BaseAchievement> entry in _activeMission)
            {
                if(entry.Value.Category == category)
                {
                    selectList.Add(entry.Value);
                }
            }
            return selectList.ToArray();
        }

        public BaseAchievement[] GetAllMission
        {
            get
            {
                BaseAchievement[] missions = new BaseAchievement[_activeMission.Values.Count];
                _activeMission.Values.CopyTo(missions, 0);
                return missions;
            }
        }

        /// <summary>
        /// Counts by the Completed flag only, without calling CheckAchievement. An achievement that
        /// is satisfied but not yet checked still counts as unfinished.
        /// </summary>
        public int UnfinishMissionCount()
        {
            int count = 0;
            foreach (KeyValuePair<string, BaseAchievement> entry in _activeMission)
            {
                if (!entry.Value.Completed)
                    count++;
            }

            return count;
        }
    }
}
