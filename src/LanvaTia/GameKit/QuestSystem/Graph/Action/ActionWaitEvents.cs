/*
 * Finishes when any one of the ids in eventIds is raised, which makes it an OR over several
 * events. It listens on the event manager from enter until exit.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Event;
using Zenject;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]
[CreateActionMenu("Action/Event/Wait for multiple event", "Wait with multiple event")]
[ActionInfo("Wait for list of event and will finished when once of them is triggered")]
public class ActionWaitEvents : GraphBaseAction, IGameEventHandler {

    [Inject]
    protected GameEventManager eventManager;

    [UnityEngine.Header("Event1 Or Event2 Or ...")]
    public List<int> eventIds = new List<int>();

    public override void OnEnter() {
        base.OnEnter();
        eventManager.AddListener(this);
    }

    public override void OnExit() {
        base.OnExit();
        eventManager.RemoveListener(this);
    }

    public void HandleEvent (int eventId, object data) {
        // An empty list matches no id, so the action then never finishes through an event.
        if(eventIds.Contains(eventId)) {
            Finish();
        }
    }
}
}
