#if UNITY_EDITOR || UNITY_DEVELOPMENT

using System;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement.Mission;

namespace LanvaTia.Console
{
    /// <summary>
    /// Command for mission database.
    /// </summary>
    [Category("Mission")]
    [Alias("Info Database")]
    public class MissionInfoDBCommand : MissionCommand
    {
        public MissionInfoDBCommand()
        {
        }

        public override void Execute(string[] args)
        {
            var missions = _mission.Database.GetMissions;
            var output = string.Empty;
            var index = 0;

            foreach(var mission in missions)
            {
                output += string.Format("Mission index {0}:\n{1}", index, mission.ToString());
                index++;
            }
            DebugConsole.LogNote(output);
        }

        public override string HelpInfo()
        {
            return "Print out list mission in database";
        }
    }
}

#endif
