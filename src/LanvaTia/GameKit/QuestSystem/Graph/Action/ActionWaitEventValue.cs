/*
 * Waits for an event with a given id whose payload, converted to a string, equals eventValue. It
 * also starts a timer that finishes the action after timeout seconds, whether or not such an event
 * came. Listening starts on enter and stops on exit, and eventId is set through SetEventId.
 */
using System.Collections;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using LanvaTia.App.Core.Event;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {

[System.Serializable]
[CreateActionMenu("Action/Event/Wait for event with value", "Wait for event with value")]
[ActionInfo("Wait for event to be triggered with specific value in order to finish this action")]
public class ActionWaitEventValue : GraphBaseAction, IGameEventHandler {

    [SerializeField]
    public string eventValue;

    [Inject]
    protected GameEventManager eventManager;
    
    [UnityEngine.HideInInspector]
    public int eventId;

    [SerializeField]
    public float timeout = 1234f;

    public override void OnEnter() {
      base.OnEnter();
      eventManager.AddListener(this);
      // A negative timeout skips the timer, so only a matching event can finish the action.
      if (timeout >= 0F)
        StartCoroutine (WaitTime(timeout));
   }

   public override void OnExit() {
      base.OnExit();
      eventManager.RemoveListener(this);
   }

   IEnumerator WaitTime (float time)
	{
		yield return new WaitForSeconds (time);
		Debug.Log ("----- Timeout");
		Finish();
	}

   public void HandleEvent (int eventId, object data) {
      if(eventId == this.eventId) {

         var v = data.ToString();
         Debug.Log("----- Got Event: " + v);

        // The comparison is ordinal and case-sensitive: a payload of integer 5 becomes "5" and
        // matches only an eventValue of exactly "5".
        if(v.Equals(eventValue)) {
            Finish();
         }
      }
   }

   public void SetEventId(int id) {
      eventId = id;
   }


    public override string ToString()
    {
        var eventKeyName = string.Empty;

        // Two known ids print as names; any other id prints as its number.
        if (eventId == 1785190918)
        {
            eventKeyName = "DialogEnter";
        }
        else if (eventId == -80951248)
        {
            eventKeyName = "DialogExit";
        }
        
        return string.Format("[ActionWaitEventValue: Event Key={0} , Event Value={1}]",
            string.IsNullOrEmpty(eventKeyName) ? eventId.ToString() : eventKeyName,
            eventValue);
    }
}
}
