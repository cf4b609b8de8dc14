/*
 * Graph action that looks up a dialog id by name in Modules._metas and then either shows or hides
 * that dialog through ModuleManager, finishing immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Interaction/Open or close specific dialog", "Open/Close specific dialog")]
    [ActionInfo("Open or close the dialog")]
	public class ActionOpenCloseDialog : GraphBaseAction
	{
	    [Zenject.Inject]
        private ModuleManager _module;

	    public bool open;
	    [DialogId(true)]public string dialogName;
	    public override void OnEnter()
		{
		    base.OnEnter();
		    // Stays -1 when no meta has a matching name, and that value is then passed to Show or
		    // Hide.
		    int dialogId = -1;
            foreach (KeyValuePair<int, Modules.Meta> meta in Modules._metas)
            {
                if (meta.Value.name == dialogName)
                {
                    dialogId = meta.Key;
                    break;
                }
            }

            if(open)
                _module.Show(dialogId);
            else
                _module.Hide(dialogId);

			Finish();
		}
	}
}
