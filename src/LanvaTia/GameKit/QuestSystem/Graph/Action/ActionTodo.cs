/*
 * A placeholder step for places in a graph whose real action is not yet available: it keeps a
 * reminder message in remindMsg and finishes as soon as it is entered.
 */
using TinyJSON;
using UnityEngine;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]
[CreateActionMenu("Action/Utility/TODO", "Todo")]
[ActionInfo("Insert into current actions stack and remind we to put somethings there if we want the action to be supported and its not yet available")]
public class ActionTodo : GraphBaseAction {

    [Include]
    [SerializeField]
    protected string remindMsg;

    public override void OnEnter() {
      base.OnEnter();
      Finish();
   }
}

}
