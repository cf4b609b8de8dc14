using System.Collections;
using System.Collections.Generic;
using Adventures;
using Adventures.Cutscene;
using Zenject;
using Framework.Graph.Visualize.Core;
using UnityEngine;
using TinyJSON;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {

[System.Serializable]
[CreateActionMenu("Action/Storyboard/Show Cutscene", "Show Cutscene")]
[ActionInfo("Show a cutscene to play")]
public class ActionShowCutscene : GraphBaseAction {
#if UNITY_EDITOR
     [ContextMenu("Copy", false, 1112)]
     protected void CopyAction() {    
        var actions = State.Actions;
        configuration.conversations = new List<ConversationProfile>();
        List<GraphBaseAction> actionList = new List<GraphBaseAction>();
        foreach (var action in actions) {
            var dialog = action as ActionShowChainNarrative;
            if (dialog != null) {
                dataFromManifest = false;
                foreach (var n in dialog.narratives) {
                    configuration.conversations.Add(new ConversationProfile {
                        hasCharacter = n._hasCharacter,
                        characterId = n.characterId,
                        localize = new LocalizeSetting {
                             UseLocalize = n._useLocalize,
                             LocalizeGroup = n._localizeGroup,
                             Localize = n._narrative
                        },
                        characterAction = n.animationName,
                        characterPosition = n.Position
                    });
                }
                actionList.Add(dialog);
            }
        }

        for (int i = actionList.Count - 1; i >= 0; i--) {
            State.RemoveAction(actionList[i]);
        }
     }
 
    
     [ContextMenu("Copy 2", false, 1113)]
     protected void CopyAction2() {    
        var actions = State.Actions;
        configuration.conversations = new List<ConversationProfile>();
        List<GraphBaseAction> actionList = new List<GraphBaseAction>();
        foreach (var action in actions) {
            var cutscene = action as ActionQueueCutScene;
            if (cutscene != null) {
                dataFromManifest = false;
                configuration = cutscene.configuration;
                actionList.Add(cutscene);
            }
        }
        for (int i = actionList.Count - 1; i >= 0; i--) {
            State.RemoveAction(actionList[i]);
        }
     }
 #endif


    public bool dataFromManifest;
    [CutsceneId(true)]
    public string storyName;
    public float waitBeforeStart;

    [Inject]
    Adventures.Cutscene.CutsceneManager _cutsceneMgr;

    [Inject]
    ModuleManager _moduleManager;

    public Adventures.Cutscene.CutsceneConfiguration configuration = new Adventures.Cutscene.CutsceneConfiguration();
  
    public override void OnEnter() {
        base.OnEnter();

        if (dataFromManifest) {
            if (!string.IsNullOrEmpty(storyName)) {
                _cutsceneMgr.AddCutScene(storyName);
                StartCoroutine(WaitBeforeShow());
            }
        } else {
            if (configuration != null) {
                _cutsceneMgr.AddCutScene(configuration);
                StartCoroutine(WaitBeforeShow());
            }
        }
    }

    IEnumerator WaitBeforeShow() {
        if (waitBeforeStart > 0) {
            yield return new WaitForSeconds(waitBeforeStart);
        }
        _cutsceneMgr.IsPlaying = true;
        _moduleManager.Show(Dialogs.CutSceneDialog);
        Finish();
    }
  }


}
