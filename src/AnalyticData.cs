using System.Collections.Generic;
using LanvaTia.App.Core.Data;

/// <summary>
/// This profile store the variables that track for Business Intelligences
/// </summary>
public class AnalyticData : IProfileData
{
    public Dictionary<string, MissionMeta> missions = new Dictionary<string, MissionMeta>();

    public class MissionMeta
    {
        /// <summary>
        /// Number of games when this mission start.
        /// Starting count: 1
        /// </summary>
        public int startAtMatch;
    }

    /// <summary>
    /// Overwrites any start already recorded for the mission.
    /// </summary>
    public void SetMissionStart(string missionName, int numberOfMatch)
    {
        if (missions.ContainsKey(missionName))
        {
            missions[missionName].startAtMatch = numberOfMatch;
        }
        else
        {
            missions[missionName] = new MissionMeta()
            {
                startAtMatch = numberOfMatch
            };
        }
    }

    /// <summary>
    /// Creates a zero-start entry when the mission is missing, so reading also writes to the
    /// dictionary.
    /// </summary>
    public MissionMeta GetMissionMeta(string missionName)
    {
        if (!missions.ContainsKey(missionName))
        {
            missions[missionName] = new MissionMeta();
        }
        return missions[missionName];
    }
}
