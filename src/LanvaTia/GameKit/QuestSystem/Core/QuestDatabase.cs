/*
 * Holds the quest models in one dictionary that AddCollection fills and ClearCollection empties.
 * Lookups by id give null for a null or unknown id. GetListItemDetail hands out a new array of
 * every stored quest.
 */
using System.Collections.Generic;
using LanvaTia.GameKit.QuestSystem.Model;

namespace LanvaTia.GameKit.QuestSystem.Core
{
    /// <summary>
    /// The configured quests keyed by QuestId; a later quest with the same id replaces the earlier.
    /// </summary>
    public class QuestDatabase
    {
        private Dictionary<string, QuestModel> _collector = new Dictionary<string, QuestModel>();

        public void AddCollection(List<QuestModel> quests)
        {
            foreach (var quest in quests)
            {
                _collector[quest.QuestId] = quest;
            }
        }

        public void ClearCollection()
        {
            _collector.Clear();
        }

        public QuestModel GetQuestWithId(string questId)
        {
            QuestModel quest;
            // The null check comes first because Dictionary.TryGetValue throws on a null key, so a
            // null id yields null.
            if (questId != null && _collector.TryGetValue(questId, out quest))
            {
                return quest;
            }
            return null;
        }

        public QuestModel[] GetListItemDetail
        {
            get
            {
                // A fresh array is filled each call, so a caller changing it leaves the stored
                // quests as they are.
                QuestModel[] returnArray = new QuestModel[_collector.Values.Count];
                _collector.Values.CopyTo(returnArray, 0);
                return returnArray;
            }
        }
    }
}
