/*
 * Turns one mission config into a runtime BaseAchievement with a single property, plus an
 * AchievementMeta holding the tier, target, reward and localization data. The property id joins
 * the lowercased mission type with the goal values, ordered by MissionObjectKeys. An optional
 * callback sets meta.Current.
 */
using System.Collections.Generic;
using System.Linq;

namespace LanvaTia.GameKit.Achievement.Mission
{
    public static class MissionFactory
    {
        /// <summary>
        /// Returns null for null data.
        /// </summary>
        public static BaseAchievement CreateMission(Mission data, System.Func<MissionType, float> getIncreasementCurrentMissionTarget = null, string localizationGroupKey = "")
        {
            if (data == null)
                return null;

            BaseAchievement achievement = new BaseAchievement();
            List<BaseAchievementProperties> properties = new List<BaseAchievementProperties>();
            BaseAchievementProperties p1 = new BaseAchievementProperties();

            // Builds the tracked id. For example, type ReachStarLevel with goal modeId = m1 gives
            // reachstarlevel_m1. Ordering by the enum keeps the id the same whatever order the
            // dictionary holds. Enum.Parse throws if any Goal key is not a MissionObjectKeys name.
            string goalId = data.Type.ToString().ToLower();
            var orderByEnum = from x in data.Goal
                              orderby System.Enum.Parse(typeof(MissionObjectKeys), x.Key)
                              select x;
            foreach (var goal in orderByEnum)
            {
                goalId += string.Format("_{0}", goal.Value);
            }

            p1.Initialize(goalId, data.MissionTarget, "=", 0f);
            properties.Add(p1);
            
            if (achievement != null)
            {
                AchievementMeta meta = new AchievementMeta();

                meta.Tier = data.Tier;
                meta.Target = data.MissionTarget;
                meta.RewardId = data.RewardId;
                meta.Type = data.Type;
                meta.LocalizationGroupKey = localizationGroupKey;
                // These are copies, so later edits to the config's Goal dictionary or params list
                // do not reach the metadata.
                meta.Goal = new Dictionary<string, string>(data.Goal);
                meta.DescLocalizationParams = new List<MissionLocalizedParams>(data.DescLocalizationParams);

                // Without a callback Current is 0. MissionManager passes a callback that returns
                // the star map level for ReachStarLevel.
                if (getIncreasementCurrentMissionTarget != null)
                {
                    meta.Current = getIncreasementCurrentMissionTarget(data.Type);
                }
                else
                {
                    meta.Current = 0;
                }

                // The category is the lowercased type, so category lookups in MissionInventory
                // need lowercase strings.
                achievement.Initialize(data.Name, data.Description, properties, data.Type.ToString().ToLower(), data.Tier);
                achievement.Metadata = meta;
            }
            return achievement;
        }
    }
}
