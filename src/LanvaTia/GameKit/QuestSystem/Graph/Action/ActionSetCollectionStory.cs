/*
 * Graph action that sets the collection dialog's static story-running flag to storyActive and
 * finishes at once. Setting it true makes the query-for-story action wait, and setting it false
 * releases that action.
 */
using System;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using Hearts.UI;
using LanvaTia.GameKit.Achievement;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Collection/Trigger collection story", "Trigger collection story")]
	[ActionInfo("Set trigger for collection story")]
	public class ActionSetCollectionStory : GraphBaseAction
	{
		public bool storyActive;
		public override void OnEnter()
		{
            base.OnEnter();
            CollectionsDialog.SetStoryRunning(storyActive);
            Finish();
		}
	}
}
