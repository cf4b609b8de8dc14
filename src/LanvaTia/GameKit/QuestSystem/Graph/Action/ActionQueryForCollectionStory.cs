/*
 * Graph action that gates the graph on the collection dialog's story flag. It finishes once
 * CollectionsDialog.HasStoryRunning is false, and when RunStoryAfterQuery is set it claims the
 * flag for itself just before finishing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using Hearts.UI;
using LanvaTia.GameKit.Achievement;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Collection/Query for collection story", "Query for collection story")]
	[ActionInfo("Check if the collection dialog is playing others story, if not then we can proceed")]
	public class ActionQueryForCollectionStory : GraphBaseAction
	{
	    public bool RunStoryAfterQuery;
		public override void OnEnter()
		{
            base.OnEnter();

		    if (CollectionsDialog.HasStoryRunning)
		    {
                StartCoroutine(Wait());
		    }
		    else
		    {
                if(RunStoryAfterQuery)
		            CollectionsDialog.SetStoryRunning(true);
                Finish();
		    }
		}

        IEnumerator Wait()
	    {
            // Polls once per frame; the graph stays on this action for as long as another story
            // keeps the flag set.
            while (CollectionsDialog.HasStoryRunning)
                yield return null;

            if (RunStoryAfterQuery)
                CollectionsDialog.SetStoryRunning(true);
            Finish();
        }
	}
}
