/*
 * Graph action that picks, among the collections CollectionManager reports as active, the one
 * whose id equals collectionId, hands it to CollectionsDialog as the collection to open first, and
 * finishes immediately.
 */
using System;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using Hearts.UI;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Collection;
using LanvaTia.GameKit.InventoryManagement;
using Zenject;
using System.Linq;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Collection/Set Current Collection", "Set Current Collection")]
	[ActionInfo("Set current collection will be open first in collection dialog")]
	public class ActionSetCurrentCollection : GraphBaseAction
	{
	    [Inject]
	    protected CollectionManager _collectionManager;

	    [CollectionIdAttribute(true)]public string collectionId;
	    
		public override void OnEnter()
		{
            base.OnEnter();
            // FirstOrDefault yields null when no active collection matches, and that null is
            // passed on unchanged.
            var col = _collectionManager.GetActiveCollection().FirstOrDefault(x => x.CollectionId == collectionId);
            CollectionsDialog.SetActiveCollection(col);
            Finish();
		}
	}
}
