/*
 * Graph action that shows the character overlay for a given character at an anchor, with the
 * message either as written or looked up in group, and finishes without waiting for the overlay.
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
	[CreateActionMenu("Action/Dialog/Show character overlay", "Show character overlay")]
	[ActionInfo("Show character overlay dialog")]
	public class ActionShowCharacterOverlay : GraphBaseAction
	{
        [Inject]
        protected LocalizationManager localization;
        public string character;
        public string message;
        public string group;
        public bool useLocalize;
        public UIAnchor anchor;
        
		public override void OnEnter()
		{
            base.OnEnter();
            if (!useLocalize)
            {
                OverlayDialogManager.Instance.CharacterDialog.Show(character, message, anchor);
            }
            else
            {
                // Only the message is localized; the character value is passed unchanged in both
                // branches.
                OverlayDialogManager.Instance.CharacterDialog.Show(character, localization.GetString(group, message), anchor);
            }
			Finish();
		}
	}
}
