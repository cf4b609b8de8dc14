/*
 * Ends the resume state on the owning state machine and finishes at once. RunAsDebug calls
 * OnEnter, so a debug run has the same effect.
 */
using LanvaTia.App.Core.Event;
using Zenject;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]
[CreateActionMenu("Action/Resume/End resume state", "End resume state")]
[ActionInfo("End resume state to continue resume this Graph")]
public class EndResumeStateAction : GraphBaseAction {

    public EndResumeStateAction() {

    }

    public override void OnEnter() {
        base.OnEnter();
        State.FSM.EndResumeState();
        Finish();
    }

    public override void RunAsDebug()
    {
        OnEnter();
    }
}
}
