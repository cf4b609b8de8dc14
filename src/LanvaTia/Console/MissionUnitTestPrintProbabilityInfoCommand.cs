#if UNITY_EDITOR || UNITY_DEVELOPMENT

using System;
using System.Collections.Generic;
using System.Linq;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement.Mission;

namespace LanvaTia.Console
{
    [Category("Mission", "Unit Test")]
    [Alias("Probability Info")]
    public class MissionUnitTestPrintProbabilityInfoCommand : MissionCommand
    {
        public MissionUnitTestPrintProbabilityInfoCommand()
        {
        }

        public override void Execute(string[] args)
        {
            var missions = _mission.Database.GetMissions;
            var tierWithMissions = new Dictionary<int, List<LanvaTia.GameKit.Achievement.Mission.Mission>>();

            foreach (var mission in missions)
            {
                if (tierWithMissions.ContainsKey(mission.Tier))
                {
                    tierWithMissions[mission.Tier].Add(mission);
                }
                else
                {
                    tierWithMissions.Add(mission.Tier, new List<LanvaTia.GameKit.Achievement.Mission.Mission>() { mission });
                }
            }

            var tierWithMissionsSorted = tierWithMissions.OrderBy(a => a.Key).ToList();

            var missionFormat = "#index#) #description# - #target# - #weight# - #value#\n";
            var missionFromatValue = string.Empty;
            
            foreach(var keyPair in tierWithMissionsSorted)
            {
                missionFromatValue += string.Format("====TIER {0}====\n", keyPair.Key);
                float tierTotalWeight = 0.0f;
                foreach (var mission in keyPair.Value)
                {
                    if (mission.Active)
                    {
                        tierTotalWeight += mission.Weight;
                    }
                }

                var indexPrint = 0;
                foreach (var mission in keyPair.Value)
                {
                    var missionInfo = missionFormat;

                    missionInfo = missionInfo.Replace("#index#", indexPrint.ToString());
                    missionInfo = missionInfo.Replace("#description#", _mission.GetLocalizeDescriptionForMission(mission));
                    missionInfo = missionInfo.Replace("#target#", mission.MissionTarget.ToString());
                    missionInfo = missionInfo.Replace("#weight#", mission.Weight.ToString());
                    if (mission.Active)
                    {
                        missionInfo = missionInfo.Replace("#value#", ((mission.Weight * 100) / tierTotalWeight).ToString());
                    }
                    else
                    {
                        missionInfo = missionInfo.Replace("#value#", "UnActive");
                    }

                    indexPrint++;
                    missionFromatValue += missionInfo;
                }

                missionFromatValue += "==========";
            }

            
        }

        public override string HelpInfo()
        {
            return "Print out list tier probabilities info";
        }
    }
}

#endif
