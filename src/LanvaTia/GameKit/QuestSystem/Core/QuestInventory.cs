using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.QuestSystem.Core.Model;

namespace LanvaTia.GameKit.QuestSystem.Core
{
    /// <summary>
    /// Per-profile quest progress: the running quests' saved graphs, and the completed and
    /// abandoned quests. A quest is in at most one of the three lists.
    /// </summary>
    public class QuestInventory : IProfileData
    {
        public List<QuestSaveModel> ActiveQuests = new List<QuestSaveModel>();
        public List<QuestSaveModel> CompletedQuest = new List<QuestSaveModel>();
        public List<QuestSaveModel> AbandonedQuest = new List<QuestSaveModel>();

        /// <summary>
        /// Stores the latest save of a running graph, replacing the earlier one of the same graph.
        /// </summary>
        public void AddActiveQuest(QuestSaveModel model)
        {
            int index = ActiveQuests.FindIndex(x => x.GraphName == model.GraphName);
            if (index >= 0)
            {
                ActiveQuests[index] = model;
            }
            else
            {
                ActiveQuests.Add(model);
            }
        }

        /// <summary>
        /// Moves the quest from the active list to the completed one; a quest that never ran is
        /// recorded by its id alone.
        /// </summary>
        public void CompleteQuest(string questId)
        {
            QuestSaveModel model = TakeActive(questId);
            if (!CheckCompleteQuest(questId))
            {
                CompletedQuest.Add(model);
            }
        }

        /// <summary>
        /// True when a completed quest has this quest id or graph name.
        /// </summary>
        public bool CheckCompleteQuest(string questIdOrGraphName)
        {
            return CompletedQuest.Exists(x => x.QuestId == questIdOrGraphName || x.GraphName == questIdOrGraphName);
        }

        public void AbandonQuest(string questId)
        {
            QuestSaveModel model = TakeActive(questId);
            if (!AbandonedQuest.Exists(x => x.QuestId == questId))
            {
                AbandonedQuest.Add(model);
            }
        }

        private QuestSaveModel TakeActive(string questId)
        {
            QuestSaveModel model = ActiveQuests.Find(x => x.QuestId == questId);
            if (model != null)
            {
                ActiveQuests.Remove(model);
                return model;
            }
            return new QuestSaveModel { QuestId = questId };
        }
    }
}
