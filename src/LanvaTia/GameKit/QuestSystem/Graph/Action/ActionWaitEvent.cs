/*
 * Finishes when a game event with a matching id arrives. It registers with the event manager as a
 * listener on entering and unregisters on exit. The id is hidden from the inspector and is set
 * through SetEventId.
 */
using LanvaTia.App.Core.Event;
using Zenject;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]
[CreateActionMenu("Action/Event/Wait for event", "Wait for event")]
[ActionInfo("Wait for specific event to be triggered")]
public class ActionWaitEvent : GraphBaseAction, IGameEventHandler {

    [Inject]
    protected GameEventManager eventManager;

    [UnityEngine.HideInInspector]
    public int eventId;

    public override void OnEnter() {
      base.OnEnter();
      eventManager.AddListener(this);
   }

   public override void OnExit() {
      base.OnExit();
      eventManager.RemoveListener(this);
   }

   public void HandleEvent (int eventId, object data) {
      if(eventId == this.eventId) {
        Finish();
      }
   }

   public void SetEventId(int id) {
      eventId = id;
   }
}
}
