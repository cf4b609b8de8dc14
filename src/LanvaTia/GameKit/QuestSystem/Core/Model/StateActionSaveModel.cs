using System.Collections.Generic;

namespace LanvaTia.GameKit.QuestSystem.Core.Model
{
    /// <summary>
    /// Saved flags and data of the action at ActionIndex in its state; only actions with NeedSave
    /// carry values.
    /// </summary>
    public class StateActionSaveModel
    {
        public int ActionIndex;
        public bool HasEntered;
        public bool HasFinished;
        public Dictionary<string, object> InformationData;
    }
}
