#if UNITY_EDITOR || UNITY_DEVELOPMENT

using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Achievement.Mission;
using UnityEngine;

namespace LanvaTia.Console
{
    using Mission = LanvaTia.GameKit.Achievement.Mission.Mission;

    [Category("Mission", "Unit Test")]
    [Alias("Mission Generation")]
    public class MissionUnitTestGenerateMissionInfoCommand : MissionCommand
    {
        public int Iteration = 10;
        public int NumMissionPerSet = 3;

        public MissionUnitTestGenerateMissionInfoCommand()
        {
        }

        public override void Execute(string[] args)
        {
            for (int i = 0; i < Iteration; ++i)
            {
                var listMissionData = _mission.Database.GetEnableMissions;
                int numMissionPerSet = NumMissionPerSet;

                List<Mission> listResultMission = new List<Mission>();
                List<string> missions = new List<string>();
                List<int> missionTiers = new List<int>();
                for (int j = 0; j < numMissionPerSet; ++j)
                {
                    var mission = RollForActiveMission(listMissionData, ref missions, ref missionTiers);
                    listResultMission.Add(mission);
                }

                var missionForm = "(#index#)\n{\n\t#mission#\n}\n";
                var format = string.Format("====ITERATION {0}====", i);
                int index = 0;
                foreach (var mission in listResultMission)
                {
                    string missionFormat = missionForm;
                    missionFormat = missionFormat.Replace("#index#", index.ToString());
                    missionFormat = missionFormat.Replace("#mission#", mission.ToString());

                    format += missionFormat;
                    index++;
                }
            }
        }

   

        public override string HelpInfo()
        {
            return "Print out list tier probabilities info";
        }

        protected Mission RollForActiveMission(List<Mission> listMissionData, ref List<string> activeMissionNames, ref List<int> activeMissionTiers)
        {
            _mission.Database.Filter(ref listMissionData, activeMissionNames, activeMissionTiers);

            Mission selectedMission = null;
            float totalWeight = 0.0f;

            foreach (var mission in listMissionData)
            {
                totalWeight += mission.Weight;
            }

            foreach (var mission in listMissionData)
            {
                float value = UnityEngine.Random.value * totalWeight;

                if (value <= mission.Weight)
                {
                    var canBeActivate = true;
                    // check whether mission has already active, if it does have, update total weight
                    var activeMission = _mission.ActiveMissions.GetMission(mission.Name);
                    if (activeMission == null)
                    {
                        selectedMission = mission;
                    }
                    else
                    {
                        canBeActivate = false;
                        totalWeight -= mission.Weight;
                    }

                    if (canBeActivate)
                    {
                        break;
                    }
                }
                else
                {
                    totalWeight -= mission.Weight;
                }
            }

            if (selectedMission != null)
            {
                activeMissionNames.Add(selectedMission.Name);
                activeMissionTiers.Add(selectedMission.Tier);
            }

            return selectedMission;
        }
    }
}

#endif
