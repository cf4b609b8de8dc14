/*
 * Sets the state machine's resume state to stateName and finishes right away. RunAsDebug runs the
 * same OnEnter logic, so debug runs also change the resume state.
 */
using LanvaTia.App.Core.Event;
using Zenject;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]
[CreateActionMenu("Action/Resume/Set resume state", "Set resume state")]
[ActionInfo("Set resume state for this Graph")]
public class SetResumeStateAction : GraphBaseAction {

    public string stateName;

    public SetResumeStateAction() {

    }

    public override void OnEnter() {
        base.OnEnter();
        State.FSM.SetResumeState(stateName);
        Finish();
    }

    public override void RunAsDebug()
    {
        OnEnter();
    }
}
}
