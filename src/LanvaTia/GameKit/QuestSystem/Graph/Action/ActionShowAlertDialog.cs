/*
 * Graph action that shows a message dialog and finishes only when that dialog's callback fires.
 * When _useLocalize is set, _message is used as a key in _localizeGroup and the localized string
 * is shown; otherwise _message is shown as written.
 */
using System;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using Zenject;
using LanvaTia.App.Localization;
using TinyJSON;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Dialog/Show alert dialog", "Show alert dialog")]
	[ActionInfo("Show an alert dialog")]
	public class ActionShowAlertDialog : GraphBaseAction
	{
	    [Include]
	    [SerializeField] private string _message;
	    [Include]
	    [SerializeField] private bool _useLocalize;
	    [Include]
	    [SerializeField] private string _localizeGroup;

	    [Inject]
	    private Hearts.UI.GenericDialog.DialogManager _dialogMgr;   
        [Inject]
        private LocalizationManager _localizationMgr;

	    public override void OnEnter()
		{
            base.OnEnter();

            _dialogMgr.ShowMessageDialog(_useLocalize ? _localizationMgr.GetString(_localizeGroup, _message) : _message, () => { Finish(); });
        }
	}
}
