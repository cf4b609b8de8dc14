/*
 * Graph action that adds a fixed quantity of one currency to the player's storage and then,
 * depending on the chosen popup type, shows a toast, shows the chest-animation dialog or shows
 * nothing. The storage is credited before any popup, so the currency is granted whether or not the
 * popup is ever closed. The action finishes when the popup hides, or at once when no popup is
 * shown.
 */
using Framework.Graph.Visualize.Core;
using System;
using System.Collections.Generic;
using TinyJSON;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    /// <summary>
    /// Action that give amount of currency for player, 
    /// we can specific the notification that show or do not show at all
    /// </summary>
    [System.Serializable]
    [CreateActionMenu("Action/Inventory/Give currency", "Give currency")]
    [ActionInfo("Action that give amount of currency for player, we can specific the notification that show or do not show at all")]
    public class ActionGiveCurrency : GraphBaseAction
    {
        /// <summary>
        /// Chooses how the grant is presented: no popup, a toast notification, or the
        /// chest-animation dialog.
        /// </summary>
        [System.Serializable]
        private enum PopupType
        {
            DONT_SHOW,
            TOAST,
            DIALOG
        }

        #region --- DATA ---

        [Include][SerializeField] private string _currencyId;
        [Include][SerializeField] private int _quantity;
        [Include][SerializeField] private PopupType _popupType;
        /// <summary>
        /// Passed to the toast notification together with the quantity and currency id; the dialog
        /// path does not use it.
        /// </summary>
        [Include][SerializeField] private string _key;

        [Inject]
        private PlayerStorage _storage;
        [Inject]
        private RewardSystem.RewardManager _rewardBundle;

        [Inject]
        private ModuleManager _moduleManager;

        [Inject]
        private GameItemDatabase _itemDatabase;
        #endregion

        #region --- Override Methods ---
        public override void OnEnter()
        {
            base.OnEnter();
            _storage.AddItem(_currencyId, _quantity, "free gift");
            
            if (_popupType == PopupType.TOAST)
            {
                _moduleManager.Show(Notifications.ToastNotification, _quantity, _key, _currencyId).OnHide(() => { Finish(); });
            }
            else if (_popupType == PopupType.DIALOG)
            {
                var itemData = _itemDatabase.GetItemWithId(_currencyId);

                // The dialog path wraps the grant in a single Reward whose id is the currency id
                // and whose quantity is forced to _quantity, then packs it with an empty
                // RewardBundle into one ChestAnimationInfo for the dialog.
                var rewards = new List<RewardSystem.Reward.Reward>();

                var reward = new RewardSystem.Reward.Reward();
                reward.RewardId = _currencyId;
                reward.ForceSetItemQuantity(_quantity);

                rewards.Add(reward);

                var chestAnimationInfo = new List<ChestAnimationInfo> { new ChestAnimationInfo(new RewardSystem.Reward.RewardBundle(), rewards) };

                _moduleManager.Show(Dialogs.ChestAnimation, chestAnimationInfo).OnHide(() => { Finish(); });
            }
            else
            {
                Finish();
            }
        }

        /// <summary>
        /// Debug run credits the currency the same way but skips every popup and finishes
        /// immediately.
        /// </summary>
        public override void RunAsDebug()
        {
            _storage.AddItem(_currencyId, _quantity, "free gift");
            Finish();
        }
        #endregion
    }
}
