/*
 * Pauses the graph for _waitDuration seconds with a coroutine, then finishes.
 */
using System.Collections;
using TinyJSON;
using UnityEngine;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {

[System.Serializable]
[CreateActionMenu("Action/Delay/Wait for seconds", "Wait for seconds")]
[ActionInfo("Wait for a given duration")]
public class ActionWait : GraphBaseAction {

    [Include]
    [SerializeField]
    private float _waitDuration;

    public override void OnEnter() {
      base.OnEnter();
      StartCoroutine(Wait());
   }

   IEnumerator Wait () {

      // A zero or negative duration still waits one frame before finishing, while a duration of
      // 2.5 waits 2.5 seconds.
      if(_waitDuration <= 0) {
        yield return null;
      } else {
        yield return new WaitForSeconds(_waitDuration);
      }

      Finish();
   }
}

}
