/*
 * Keeps the mission catalogue in two collections: a name-keyed map of every known mission, and a
 * separate list of enabled missions that rolls draw from. Enabling or disabling by name only moves
 * a mission into or out of the enabled list; the map keeps it for lookup. Filter trims a candidate
 * list by excluded names and tiers before a roll.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanvaTia.GameKit.Achievement.Mission
{
    public class MissionDatabase
    {
        /// <summary>
        /// Every stored mission, keyed by Name. Adding a mission with an existing name replaces the
        /// earlier entry.
        /// </summary>
        private Dictionary<string, Mission> _mission = new Dictionary<string, Mission>();
        /// <summary>
        /// The subset eligible for rolls. The by-name methods check membership, so they never list
        /// a mission twice.
        /// </summary>
        private List<Mission> _enableMission = new List<Mission>();

        public MissionDatabase()
        {
        }

        /// <summary>
        /// Stores only the active missions from the list, keyed by name, and leaves the enabled
        /// list unchanged.
        /// </summary>
        public void AddCollection(List<Mission> items)
        {
            foreach(Mission mission in items)
            {
                if (mission.Active)
                {
                    _mission[mission.Name] = mission;
                }
            }
        }

        /// <summary>
        /// Replaces the map with a copy of the given dictionary, then appends its active missions
        /// to the enabled list without clearing that list first.
        /// </summary>
        public void AddCollection(Dictionary<string, Mission> collecion)
        {
            _mission = new Dictionary<string, Mission>(collecion);
            foreach(KeyValuePair<string, Mission> entry in collecion)
            {
                if (entry.Value.Active)
                {
                    _enableMission.Add(entry.Value);
                }
            }
        }

        public void AddMission(Mission item)
        {
            _mission[item.Name] = item;
            if(item.Active)
            {
                _enableMission.Add(item);
            }
        }

        public void EnableMissionByName(string missionName)
        {
            if(_mission.ContainsKey(missionName))
            {
                Mission mission = _mission[missionName];
                // The Contains check keeps a mission from being listed twice. Unknown names are
                // ignored.
                if (!_enableMission.Contains(mission))
                {
                    _enableMission.Add(mission);
                }
            }
        }

        public void DisableMissionByName(string missionName)
        {
            if (_mission.ContainsKey(missionName))
            {
                Mission mission = _mission[missionName];
                if (_enableMission.Contains(mission))
                {
                    _enableMission.Remove(mission);
                }
            }
        }

        public void ClearCollection()
        {
            _mission.Clear();
            _enableMission.Clear();
        }

        public Mission[] GetMissions
        {
            get
            {
                // Returns a new array, so callers can change it without touching the map.
                Mission[] missions = new Mission[_mission.Values.Count];
                _mission.Values.CopyTo(missions, 0);
                return missions;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy. A caller that edits it changes what later rolls can
        /// pick, which is why RollForActiveMission copies it first.
        /// </summary>
        public List<Mission> GetEnableMissions
        {
            get { return _enableMission; }
        }
        

        public Mission GetMissionWithName(string missionName)
        {
            if (_mission.ContainsKey(missionName))
                return _mission[missionName];
            return null;
        }

        public Mission[] GetMissionWithCategory(MissionType category)
        {
            List<Mission> select = new List<Mission>();
            foreach (KeyValuePair<string, Mission> pair in _mission)
            {
                if (pair.Value.Type == category)
                    select.Add(pair.Value);
            }
            return select.ToArray();
        }

        /// <summary>
        /// Removes in place every mission whose name is in excludeName or whose tier is in
        /// excludeTier. For example, tiers 1, 2 and 2 with excludeTier [2] leave only the tier-1
        /// mission. Matches are collected first because removing items during the foreach would
        /// throw.
        /// </summary>
        public void Filter(ref List<Mission> mission, List<string> excludeName, List<int> excludeTier)
        {
            List<Mission> tobeRemoved = new List<Mission>();
            foreach (Mission item in mission)
            {
                if (excludeName.Contains(item.Name))
                {
                    tobeRemoved.Add(item);
                }
                else
                {
                    if (excludeTier.Contains(item.Tier))
                    {
                        tobeRemoved.Add(item);
                    }
                }
            }
            mission.RemoveAll(obj => tobeRemoved.Contains(obj));
            tobeRemoved.Clear();
        }
    }
}
