namespace LanvaTia.GameKit.QuestSystem.Core.Model
{
    /// <summary>
    /// Saved progress of one quest graph: where it stands (ActiveState) and the resume state it is
    /// in, if any.
    /// </summary>
    public class QuestSaveModel
    {
        public string GraphName;
        public string QuestId;
        public bool HasEntered;
        public string ResumeStateName;
        public GraphStateSaveModel ActiveState;
    }
}
