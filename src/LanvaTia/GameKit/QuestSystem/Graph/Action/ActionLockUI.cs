/*
 * Graph action that disables or re-enables the shared UI event system to block or allow input, and
 * finishes in the same call on every path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Framework.Graph.Visualize.Core;
using UnityEngine;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    [System.Serializable]
	[CreateActionMenu("Action/Interaction/Lock User Interaction", "Lock/Unlock user interaction")]
	[ActionInfo("Temporary lock/unlock an user-interface for showing effect or scene animation.\nNOTE : when we had been locked we must unlock")]	
	public class ActionLockUI : GraphBaseAction
	{
		public bool enableLock;
		/// <summary>
		/// Only read when locking: a positive value unlocks automatically after that many seconds,
		/// while zero or the default -1 leaves input blocked until an unlocking action runs.
		/// </summary>
		public float timeOut = -1;
        #region --- Public Method ---

        public override void OnEnter()
		{
		    base.OnEnter();
            ModuleManager.eventSystem.enabled = !enableLock;
		    if (enableLock)
		    {
                if (timeOut>0)
		        {
		            // The coroutine keeps running after Finish, so the graph proceeds while input
		            // stays blocked for the timeout.
		            StartCoroutine(DoWait());
		        }
		    }
		    else
		    {
                ModuleManager.eventSystem.enabled = true;
            }

			Finish();
		}

	    private IEnumerator DoWait()
	    {
	        yield return new WaitForSeconds(timeOut);
	        ModuleManager.eventSystem.enabled = true;
	    }


        #endregion
    }
}
