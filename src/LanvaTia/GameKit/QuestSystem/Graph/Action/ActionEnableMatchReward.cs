/*
 * Quest graph action that writes the active flag into MatchManager.enableEndOfMatchReward on entry
 * and finishes immediately, so the same action type turns the end-of-match reward both on and off
 * depending on that flag.
 */
using Framework.Graph.Visualize.Core;
using UnityEngine;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    [System.Serializable]
    [CreateActionMenu("Action/Reward/Enable match reward", "Enable match reward")]
    [ActionInfo("Enable/disable End of match RANK reward")]
    public class ActionEnableMatchReward : GraphBaseAction
    {
        #region --- DATA ---
        [Inject]
        protected GameData _gameData;

        [Inject]
        protected MatchManager _match;
        
        /// <summary>
        /// True enables the reward and false disables it; the value stays on MatchManager after
        /// this action finishes, until something assigns it again.
        /// </summary>
        public bool active;
        #endregion
        #region --- Public Method ---
        public override void RunAsDebug()
        {
            this.OnEnter();
        }

        public override void OnEnter()
        {
            base.OnEnter();
            _match.enableEndOfMatchReward = active;
            this.Finish();
        }
        #endregion
    }
}
