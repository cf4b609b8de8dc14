/*
 * Holds the graph until the cutscene manager reports that no cutscene is playing, checking
 * IsPlaying once per frame. ActionShowCutscene sets that flag to true before it shows the cutscene
 * dialog.
 */
using System.Collections;
using Zenject;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {

[System.Serializable]
[CreateActionMenu("Action/Storyboard/Wait Cutscene", "Wait Cutscene")]
[ActionInfo("Wait a cutscene to play")]
public class ActionWaitCutsceneComplete : GraphBaseAction {


    [Inject]
    Adventures.Cutscene.CutsceneManager _cutsceneMgr;

    public override void OnEnter() {
        base.OnEnter();
        // Finishes at once when nothing is playing.
        if (_cutsceneMgr.IsPlaying)
        {
            StartCoroutine(Wait());
        }
        else
        {
            Finish();
        }
    }

    IEnumerator Wait()
    {
        while (_cutsceneMgr.IsPlaying)
            yield return null;

        Finish();
    }
}
}
