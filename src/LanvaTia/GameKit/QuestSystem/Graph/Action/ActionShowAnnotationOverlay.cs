/*
 * Graph action that shows the annotation overlay at the given anchor and alignment, optionally
 * over a black cover, and finishes immediately without waiting for the overlay to close.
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
	[CreateActionMenu("Action/Dialog/Show annotation overlay", "Show annotation overlay")]
	[ActionInfo("Show an annotation overlay dialog")]
	public class ActionShowAnnotationOverlay : GraphBaseAction
	{
        [Inject] protected LocalizationManager localization;
        public string message;
        public string group;
        public UIAnchor anchor;
        public TextAlignment alignment;
        /// <summary>
        /// On by default, so message is treated as a key in group unless this is cleared.
        /// </summary>
        public bool useLocalize = true;
        /// <summary>
        /// Also on by default, and passed straight to the overlay.
        /// </summary>
        public bool hasBlackCover = true;

		public override void OnEnter()
		{
            base.OnEnter();
            if (!useLocalize)
            {
                OverlayDialogManager.Instance.AnnotationDialog.Show(message, anchor, alignment, hasBlackCover);
            }
            else
            {
                OverlayDialogManager.Instance.AnnotationDialog.Show(localization.GetString(group, message), anchor, alignment, hasBlackCover);
            }
            Finish();
		}
	}
}
