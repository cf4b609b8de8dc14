#if UNITY_EDITOR || UNITY_DEVELOPMENT

using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Achievement.Mission;
using UnityEngine;

namespace LanvaTia.Console
{
    /// <summary>
    /// Command for aborting a mission
    /// </summary>
    [Category("Mission")]
    [Alias("Abort")]
    public class MissionCancelCommand : MissionCommand
    {
        public int ActiveIndex = -1;

        public MissionCancelCommand()
        {
        }

        public override void Execute(string[] args)
        {
            var missions = _mission.ActiveMissions.GetAllMission;
            BaseAchievement mission = null;
            ActiveIndex = Mathf.Max(0, ActiveIndex);
            ActiveIndex = Mathf.Min(ActiveIndex, missions.Length - 1);
            mission = missions[ActiveIndex];

            if (mission != null)
            {
                mission.Cancelled = true;
                mission.Completed = true;
                _mission.UpdateMission();
                _gameData.SaveProfileData();
            }
        }

        public override string HelpInfo()
        {
            return "Abort a given mission";
        }
    }
}

#endif
