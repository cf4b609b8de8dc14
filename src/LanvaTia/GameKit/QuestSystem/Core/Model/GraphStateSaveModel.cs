/*
 * Stores one graph state's save data: name, sequence flag, active action index and saved actions.
 */
using System.Collections.Generic;

namespace LanvaTia.GameKit.QuestSystem.Core.Model
{
    public class GraphStateSaveModel
    {
        public string StateName;
        public bool IsSequence;
        public int ActiveActionIndex;
        public List<StateActionSaveModel> Actions = new List<StateActionSaveModel>();
    }
}
