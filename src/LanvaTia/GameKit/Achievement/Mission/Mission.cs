/*
 * Holds one mission's settings as read from the mission config. Weight and Tier drive the random
 * roll. Goal and Requirement decide which players can receive it. Type, MissionTarget and RewardId
 * become the runtime achievement and its reward. ToString renders the fields as indented text for
 * display or logging.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.Achievement.Mission
{
    public class Mission
    {
        [ManifestId]
        public string Name;
        [ManifestLocalizeKey("Mission_Context")]
        public string Description;
        /// <summary>
        /// Rolls skip any mission whose tier is already held by an active mission.
        /// </summary>
        public int Tier;

        [ManifestReferenceId("GameRewardConfig", "bundles", "bundleId")]
        public string RewardId;
        /// <summary>
        /// MissionDatabase.AddMission adds a mission to the enabled list only when this is set.
        /// Otherwise the mission stays available for lookup until it is enabled by name.
        /// </summary>
        public bool Active;
        /// <summary>
        /// Relative chance in the roll. For example, a weight of 3 among weights totalling 10 is
        /// picked about 30% of the time when nothing is excluded.
        /// </summary>
        public float Weight;
        public MissionType Type;
        public float MissionTarget;
        /// <summary>
        /// Once this mission completes, its name goes into the profile's completed one-time list,
        /// and MissionFilter excludes it from later rolls.
        /// </summary>
        public bool OneTimeComplete = false;
        /// <summary>
        /// Keys must be names of MissionObjectKeys, because MissionFactory parses them to order the
        /// values. MissionFilter also looks up the values of opponentId or modeId as player items.
        /// </summary>
        public Dictionary<string, string> Goal = new Dictionary<string, string>();
        public List<MissionLocalizedParams> DescLocalizationParams = new List<MissionLocalizedParams>();
        /// <summary>
        /// Checked by MissionFilter. A positive quantity needs at least that amount owned. A
        /// quantity of zero or less excludes the mission when the item is already purchased.
        /// </summary>
        public List<MissionRequirement> Requirement = new List<MissionRequirement>();

        public Mission()
        {
        }

        public override string ToString()
        {
            // Values are spliced in as they are, without quotes or escaping, so the output only
            // resembles JSON.
            string goalTemplate = "{\n" +
                "\t\"GoalId\" : #id#\n" +
                "\t\"GoalName\" : #name#\n" +
                "}\n";
            string mergeGoal = string.Empty;
            foreach (KeyValuePair<string, string> Goalpairs in Goal)
            {
                // Each goal gets its own copy of the template, so its #id# and #name# tags are
                // filled before the block is appended.
                string tempGoal = goalTemplate;
                tempGoal = tempGoal.Replace("#id#", Goalpairs.Key);
                tempGoal = tempGoal.Replace("#name#", Goalpairs.Value);
                mergeGoal += tempGoal;
            }

            string localizeTableTemplate = "{\n" +
                "\t\"LocalizeGroup\" : #group#\n" +
                "\t\"LocalizeKey\" : #key#\n" +
                "\t\"EnableLocalize\" : #enable#\n" +
                "}\n";
            string mergeLocalizeParams = string.Empty;
            foreach (MissionLocalizedParams localizeParams in DescLocalizationParams)
            {
                string temp = localizeTableTemplate;
                temp = temp.Replace("#group#", localizeParams.LocalizationGroup);
                temp = temp.Replace("#key#", localizeParams.Localization);
                temp = temp.Replace("#enable#", localizeParams.EnableLocalization.ToString());
                mergeLocalizeParams += temp;
            }

            string template = "{\n" +
                "\t\"Name\" : #name#\n" +
                "\t\"Description\" : #description#\n" +
                "\t\"Tier\" : #tier#\n" +
                "\t\"RewardId\" : #reward#\n" +
                "\t\"Active\" : #active#\n" +
                "\t\"Weight\" : #weight#\n" +
                "\t\"Type\" : #type#\n" +
                "\t\"Target\" : #target#\n" +
                "\t\"Goal\" :[\n" +
                "\t\t#goals#\n" +
                "\t]\n" +
                "\t\"LocalizeParams\" : [\n" +
                "\t\t#locals#\n" +
                "\t]\n" +
                "}";
            // Scalar tags are replaced before the goal and localize blocks are inserted, so text
            // inside those blocks is never scanned for these tags. RewardId.ToString() throws when
            // RewardId is null.
            template = template.Replace("#name#", Name);
            template = template.Replace("#description#", Description);
            template = template.Replace("#tier#", Tier.ToString());
            template = template.Replace("#reward#", RewardId.ToString());
            template = template.Replace("#active#", Active.ToString());
            template = template.Replace("#weight#", Weight.ToString());
            template = template.Replace("#type#", Type.ToString());
            template = template.Replace("#target#", MissionTarget.ToString());
            template = template.Replace("#goals#", mergeGoal);
            template = template.Replace("#locals#", mergeLocalizeParams);
            return template;
        }
    }
}
