/*
 * Shows a toast notification carrying a quantity, a message and an item id, then finishes in the
 * same call, so the graph moves on while the toast is still visible.
 */
using Zenject;
using Framework.Graph.Visualize.Core;
using TinyJSON;
using UnityEngine;
using LanvaTia.App.Localization;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]

[CreateAssetMenu(menuName = "Quest System/Show Toast Action", fileName = "ShowToastAction")]
[CreateActionMenu("Action/Dialog/Show toast notification", "Show toast notification")]
[ActionInfo("Show a toast notification")]
public class ActionShowToastNotification : GraphBaseAction {

    [Inject]
    ModuleManager _moduleManager;

    [Inject]
    LocalizationManager _localizationMgr;

    [Include]
    [SerializeField]
    public string _itemId;
    [Include]
    [SerializeField]
    public int _quantity;

    [Include]
    [SerializeField]
    public string _message;

    [Include]
    [SerializeField]
    public bool _useLocalize;
    [Include]
    [SerializeField]
    public string _localizeGroup;

    public override void OnEnter() {
      base.OnEnter();
      // When _useLocalize is true, _message is treated as a key within _localizeGroup and the
      // fetched string is shown instead of the raw text.
      _moduleManager.Show(Notifications.ToastNotification, _quantity, _useLocalize ? _localizationMgr.GetString(_localizeGroup, _message) : _message, _itemId);
      Finish();
   }
}
}
