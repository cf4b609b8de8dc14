/*
 * Graph action that queues a cutscene with CutsceneManager and finishes immediately, without
 * waiting for it to play. The cutscene comes either from a manifest id in storyName or from the
 * inline configuration. An editor context-menu command converts the chain-narrative actions of the
 * same state into that inline configuration and removes them from the state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using LanvaTia.GameKit.Achievement;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
	[System.Serializable]
	[CreateActionMenu("Action/Storyboard/Queue Cutscene", "Queue Cutscene")]
	[ActionInfo("Queue a cutscene to play when get triggered")]
	public class ActionQueueCutScene : GraphBaseAction
	{
        [Zenject.Inject]
        private Adventures.Cutscene.CutsceneManager _cutsceneMgr;

	    /// <summary>
	    /// True queues by storyName; false queues the inline configuration object instead.
	    /// </summary>
	    public bool dataFromManifest;
	    [CutsceneIdAttribute(true)]public string storyName;
	    public Adventures.Cutscene.CutsceneConfiguration configuration = new Adventures.Cutscene.CutsceneConfiguration ();

		public override void OnEnter()
		{
            // An empty storyName or a null configuration queues nothing, but the action still
            // enters and finishes.
            if (dataFromManifest)
            {
                if (!String.IsNullOrEmpty(storyName))
                {
                    _cutsceneMgr.AddCutScene(storyName);
                }
            }
            else
            {
                if (configuration != null)
                {
                    _cutsceneMgr.AddCutScene(configuration);
                }
            }

            base.OnEnter();
            Finish(); 
        }

        public override void RunAsDebug()
        {
            OnEnter();
        }

        /// <summary>
        /// Copy replaces configuration.conversations with one profile per narrative entry of every
        /// chain-narrative action in this state, in action order, and switches this action to
        /// inline data if any were found.
        /// </summary>
        [UnityEngine.ContextMenu("Copy",false,1112)]
        protected void CopyAction()
        {
            var actions = State.Actions;
            configuration.conversations = new List<Adventures.Cutscene.ConversationProfile>();
            var collect = new List<GraphBaseAction>();
            foreach (var action in actions)
            {
                var act = action as ActionShowChainNarrative;
                if (act!=null)
                {
                    dataFromManifest = false;
                    foreach (var nar in act.narratives)
                    {
                        // Each narrative maps field by field: character flag and id, localization
                        // settings with the narrative text as key or literal, the animation name
                        // as the character action, and the position.
                        configuration.conversations.Add(new Adventures.Cutscene.ConversationProfile()
                                                        {
                                                            hasCharacter = nar._hasCharacter,
                                                            characterId = nar.characterId,
                                                            localize = new LocalizeSetting()
                                                                       {
                                                                           UseLocalize = nar._useLocalize,
                                                                           LocalizeGroup = nar._localizeGroup,
                                                                           Localize = nar._narrative
                                                                       },
                                                            characterAction = nar.animationName,
                                                            characterPosition = nar.Position,
                                                        });
                    }
                    collect.Add(act);
                }
            }

            // Remove all collected.
            for (int i = collect.Count-1; i >=0 ; --i)
            {
                // Removal waits until the loop over State.Actions is done, so that sequence is not
                // changed while it is being enumerated.
                State.RemoveAction(collect[i]);
            }
        }
	}
}
