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
    /// Command for update mission progress
    /// </summary>
    [Category("Mission")]
    [Alias("Progress")]
    public class MissionProgressCommand : MissionCommand
    {
        public int ActiveIndex = -1;
        public int Progress = 0;
        public bool Complete = false;

        public MissionProgressCommand()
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
                if (Complete)
                {
                    mission.Completed = true;
                }
                else
                {
                    mission.SetAllProgress(Progress);
                    mission.SaveAllProgress();
                }

                _mission.UpdateMission();
                _gameData.SaveProfileData();
            }
        }

        public override string HelpInfo()
        {
            return "Update progress of given mission";
        }
    }
}

#endif
