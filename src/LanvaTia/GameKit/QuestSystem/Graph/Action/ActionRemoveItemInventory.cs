/*
 * Graph action that removes a quantity of an item from the player's inventory and finishes
 * immediately; RunAsDebug takes the same path.
 */
using Framework.Graph.Visualize.Core;
using System;
using System.Linq;
using TinyJSON;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using Zenject;
using LanvaTia.GameKit.VirtualGoods;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    [System.Serializable]
    [CreateActionMenu("Action/Inventory/Remove inventory item", "Remove inventory item")]
    [ActionInfo("Remove an amount of inventory item from user inventory, if the item was NonConsumable , it will be likely remove from inventory")]
    public class ActionRemoveItemInventory : GraphBaseAction
    {
        #region --- DATA ---

        [Include]
        [SerializeField]
        public string itemId;

        [Include]
        [SerializeField]
        public int quantity;

        [Include]
        [SerializeField]
        public bool custom;

        [Inject]
        private PlayerStorage _storage;
        #endregion

        #region --- Override Methods ---  

        public override void OnEnter()
        {
            base.OnEnter();
            // Removal is done by adding the negated quantity, so a quantity of 3 calls
            // AddItem(itemId, -3).
            _storage.AddItem(itemId, -quantity, "free gift");

            Finish();
        }

	    public override void RunAsDebug()
	    {
		    OnEnter();
	    }
	    #endregion  		 
    }
}
