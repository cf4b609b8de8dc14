/*
 * Graph action that, on entry, tells the FSM owning its state to exit, so the node graph stops
 * running.
 */
using System;
using Framework.Graph.Visualize.Core;
using UnityEngine;

namespace  LanvaTia.GameKit.QuestSystem.Graph.Action{
	
	[System.Serializable]
	[CreateActionMenu("Action/Exit Graph", "Exit Graph")]
	[ActionInfo("This event tell the Node Graph to exit and not to run anymore")]
	public class ActionEndFSM : GraphBaseAction
	{
        public override void OnEnter()
        {
            base.OnEnter();
            // Finish is not called here; exiting the FSM ends the graph instead.
            this.State.FSM.ExitFSM();
        }

        public override void RunAsDebug()
        {
            OnEnter();
        }
    }
}
