#if UNITY_EDITOR || UNITY_DEVELOPMENT

using System;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Achievement.Mission;

namespace LanvaTia.Console
{
    /// <summary>
    /// Command for active mission info
    /// </summary>
    [Category("Mission")]
    [Alias("Info")]
    public class MissionInfoCommand : MissionCommand
    {
        public MissionInfoCommand()
        {
        }

        public override void Execute(string[] args)
        {
            var activeMissions = _mission.ActiveMissions.GetAllMission;

            var output = string.Empty;
            var index = 0;

            foreach(var activeMission in activeMissions)
            {
                output += string.Format("Mission index {0}:\n{1}", index, activeMission.ToString());
                index++;
            }
            DebugConsole.LogNote(output);
        }

        public override string HelpInfo()
        {
            return "Print out list active mission";
        }
    }
}

#endif
