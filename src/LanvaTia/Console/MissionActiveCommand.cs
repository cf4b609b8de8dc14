#if UNITY_EDITOR || UNITY_DEVELOPMENT

using System;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Achievement.Mission;

namespace LanvaTia.Console
{
    /// <summary>
    /// Command for adding a mission into the active list
    /// </summary>
    [Category("Mission")]
    [Alias("Active")]
    public class MissionActiveCommand : MissionCommand
    {
        public string missionName;
        public int indexToAdd;

        public MissionActiveCommand()
        {
        }

        public override void Execute(string[] args)
        {
            var mission = _mission.Database.GetMissions.FirstOrDefault(x => x.Name == missionName);

            if(_mission.RewardManager.ActiveMission.ContainsKey(indexToAdd))
            {
                var missionToAdd = _mission.RewardManager.ActiveMission[indexToAdd];
                if(missionToAdd != null)
                {
                    _mission.RemoveMission(missionToAdd);
                }
                _mission.CreateMission(mission);
            }
          
        }

        public override string HelpInfo()
        {
            return "Add a given mission into active list";
        }
    }
}

#endif
