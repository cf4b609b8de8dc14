/*
 * Opens the narrative dialog with either raw or localized text and calls Finish only when that
 * dialog hides, so the graph pauses on this line of narration. With a character, the call also
 * passes characterId, a side string and animationName. Without one, only the text and a false flag
 * are sent.
 */
using Zenject;
using Framework.Graph.Visualize.Core;
using LanvaTia.App.Localization;
using TinyJSON;
using UnityEngine;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
[System.Serializable]
[CreateActionMenu("Action/Dialog/Show narrative dialog", "Show narrative dialog")]
[ActionInfo("Show a narrative dialog")]
public class ActionShowNarrativeDialog : GraphBaseAction {

    [Inject]
    ModuleManager _moduleManager;

    [Inject]
    LocalizationManager _localizationMgr;

    [Include]
    [SerializeField]
    public string _narrative;

    [Include]
    [SerializeField]
    public bool _useLocalize;
    [Include]
    [SerializeField]
    public string _localizeGroup;

    [Include]
    [SerializeField]
    public string characterId;

    [Include]
    [SerializeField]
    public NarrativeCharPosAction Position;

    [Include]
    [SerializeField]
    public string animationName;

    [Include]
    [SerializeField]
    public bool _hasCharacter = true;

    public override void OnEnter() {
      base.OnEnter();
      Run();
    }

    void Run() {
      if(_hasCharacter) {
        // Position Left becomes "left" and any other enum value becomes "right". With _useLocalize
        // set, _narrative is used as a key within _localizeGroup instead of as the shown text.
        _moduleManager
          .Show(Dialogs.NarrativeDialog, _useLocalize ? _localizationMgr.GetString(_localizeGroup, _narrative) : _narrative,
               false, characterId, Position == NarrativeCharPosAction.Left ? "left": "right", animationName)
          .OnHide(() => {
            Finish();
          }); 
      } else {
        _moduleManager
          .Show(Dialogs.NarrativeDialog, _useLocalize ? _localizationMgr.GetString(_localizeGroup, _narrative) : _narrative, false)
          .OnHide(() => {
            Finish();
          });
      }
      
    }


}
}
