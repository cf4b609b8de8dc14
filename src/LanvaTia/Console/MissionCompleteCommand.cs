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
    /// Command for complete a mission
    /// </summary>
    [Category("Mission")]
    [Alias("Complete")]
    public class MissionCompleteCommand : MissionCommand
    {
        public int ActiveIndex = -1;
        public bool CompleteAll = false;

        public MissionCompleteCommand()
        {
        }

        public override void Execute(string[] args)
        {
            if(CompleteAll)
            {
                var missions = _mission.ActiveMissions.GetAllMission;
                foreach (var mission in missions)
                {
                    mission.SetAllProgress(float.MaxValue);
                    mission.SaveAllProgress();
                }
                

                _mission.UpdateMission();
                _gameData.SaveProfileData();
            }
            else
            {
                var missions = _mission.ActiveMissions.GetAllMission;
                BaseAchievement mission = null;
                ActiveIndex = Mathf.Max(0, ActiveIndex);
                ActiveIndex = Mathf.Min(ActiveIndex, missions.Length - 1);
                mission = missions[ActiveIndex];

                if (mission != null)
                {
                    mission.SetAllProgress(float.MaxValue);
                    mission.SaveAllProgress();
                    _mission.UpdateMission();
                    _gameData.SaveProfileData();

                }
            }
        }

        public override string HelpInfo()
        {
            return "Completed a given mission";
        }
    }
}

#endif
