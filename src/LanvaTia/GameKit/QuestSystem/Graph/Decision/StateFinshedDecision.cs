using UnityEngine;
using LanvaTia.GameKit.QuestSystem.Graph.Action;

namespace LanvaTia.GameKit.QuestSystem.Graph.Decision
{
    [System.Serializable]
    [Framework.Graph.Visualize.Core.CreatePortMenu("Transition/Finished", "FINISHED")]
    public class StateFinshedDecision : GraphBaseDecision
    {
        /// <summary>
        /// In sequence mode the state is finished only when the active action is the last active
        /// action and it is done. In parallel mode every active action must be finished.
        /// </summary>
        public override bool Decide()
        {
            var acts = CurrentState.ActiveActions;
            if (CurrentState.IsSequence)
            {
                if (acts.Count > 0 && CurrentState.ActiveAction == acts[acts.Count - 1]
                    && CurrentState.ActiveAction != null && CurrentState.ActiveAction.Finished)
                {
                    return true;
                }

                return false;
            }

            foreach (GraphBaseAction action in acts)
            {
                if (!action.Finished)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
