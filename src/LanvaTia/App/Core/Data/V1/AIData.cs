/*
 * Manifest-loaded AI tuning: level configs and difficulty models, with lookups that return the
 * first match or null when nothing matches.
 */
using Hearts.AI;
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

namespace LanvaTia.App.Core.Data.V1
{
    [Manifest]
    [DontSave]
    public class AIData : IGlobalData
    {
        public List<LevelConfig> levelConfig = new List<LevelConfig>();
        public List<DifficultyModel> listAI = new List<DifficultyModel>();
        public DifficultyModel GetAI(CardGameAI.BaseDifficulty difficulty)
        {
            foreach (var item in listAI)
            {
                if (item.baseDifficulty == difficulty)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// List.Find returns null when no config has this level, so callers must check the result.
        /// </summary>
        public LevelConfig Level(int lv)
        {
            return levelConfig.Find(e => e.level == lv);
        }
    }
}
