/*
 * Marks the current state, by its StateName, as the save state on the owning state machine, passes
 * saveImmediate along, then finishes. RunAsDebug just repeats OnEnter.
 */
using LanvaTia.App.Core.Event;
using Zenject;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]
[CreateActionMenu("Action/Resume/Mark as save state", "Mark as save state")]
[ActionInfo("Mark as resume state")]
public class MarkAsSaveStateAction : GraphBaseAction {

    public bool saveImmediate;

    public MarkAsSaveStateAction() {

    }

    public override void OnEnter() {
        base.OnEnter();
        State.FSM.SetAsSaveState(State.StateName, saveImmediate);
        Finish();
    }


    public override void RunAsDebug()
    {
        OnEnter();
    }
}
}
