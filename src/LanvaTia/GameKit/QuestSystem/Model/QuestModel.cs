using System;

namespace LanvaTia.GameKit.QuestSystem.Model
{
    /// <summary>
    /// One quest of QuestConfig. GraphId is the name of its graph asset; RunAtStartUp quests start by
    /// themselves until completed, the others when something activates them.
    /// </summary>
    [Serializable]
    public class QuestModel
    {
        public string QuestId;
        public string GraphId;
        public ActivationType Activation;

        public override string ToString()
        {
            return QuestId + " (graph " + GraphId + ", " + Activation + ")";
        }
    }
}
