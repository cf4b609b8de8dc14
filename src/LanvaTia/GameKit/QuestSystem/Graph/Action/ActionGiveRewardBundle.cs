/*
 * Graph action that grants a configured reward bundle through PlayerStorage and can optionally
 * play the chest animation for what was granted. With the animation, the rewards returned by
 * storage are cached under the bundle id and a popup sequence is queued with Finish as its
 * callback, so the graph waits for it; without it, the action finishes at once.
 */
using Framework.Graph.Visualize.Core;
using System;
using TinyJSON;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    [System.Serializable]
    [CreateActionMenu("Action/Reward/Give reward bundle", "Give reward bundle")]
    [ActionInfo("Give a specific reward bundle for player")]
    public class ActionGiveRewardBundle : GraphBaseAction
    {
        #region --- DATA ---

        [RewardBundleIdAttribute(true)]
        public string _bundleId;

	    public bool _willShowChestAnimation;
	    
	    [Inject]
	    private RewardManager _rewardBundle;
	    [Inject]
	    private PlayerStorage _storage;

		#endregion

		#region --- Override Methods ---

		public override void OnEnter()
        {
            base.OnEnter();
	        
	        var rewards = _storage.AddRewardBundle(_bundleId, "free gift");
	        
	        if (_willShowChestAnimation)
	        { 
		        _rewardBundle.CacheChestForAnimation(_bundleId, rewards);
		        _rewardBundle.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE, Finish);
	        }
	        else
	        {
				Finish();
	        } 
        }

	    /// <summary>
	    /// Debug run grants the bundle with a debug source label and never shows the animation.
	    /// </summary>
	    public override void RunAsDebug()
	    {
			_storage.AddRewardBundle(_bundleId, "debug");
		    Finish();
	    }
	    #endregion
    }
}
