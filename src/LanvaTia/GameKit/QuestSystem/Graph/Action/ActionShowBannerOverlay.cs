/*
 * Graph action that shows the banner overlay at the given anchor and alignment and finishes at
 * once, without waiting for the banner to go away.
 */
using System;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using LanvaTia.App.Core.Data;
using Zenject;
using Hearts.UI;
using LanvaTia.App.Localization;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Dialog/Show banner overlay", "Show banner overlay")]
	[ActionInfo("Show a banner overlay dialog")]
	public class ActionShowBannerOverlay : GraphBaseAction
	{
        [Inject] protected LocalizationManager localization;

        public string message;
        public string group;
        /// <summary>
        /// Off by default here, so message is shown as written; when set, message is looked up as a
        /// key in group.
        /// </summary>
        public bool useLocalize;
        public UIAnchor anchor;
        public TextAlignment alignment;
        
		public override void OnEnter()
		{
            base.OnEnter();
            if (!useLocalize)
            {
                OverlayDialogManager.Instance.BannerDialog.Show(message, anchor, alignment);
            }
            else
            {
                OverlayDialogManager.Instance.BannerDialog.Show(localization.GetString(group, message), anchor, alignment);
            }
			Finish();
		}
	}
}
