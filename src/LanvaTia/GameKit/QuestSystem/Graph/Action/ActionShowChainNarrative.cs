/*
 * Shows a list of narrative entries as one narrative dialog. ConstructNarrative joins every entry
 * into a single markup string, prefixing each with character tags and separating entries with
 * {wc}. Run shows that string through ModuleManager and finishes when the dialog hides, unless
 * forcedFinish ends the action right after showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using Hearts;
using Hearts.UI;
using TinyJSON;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    /// <summary>
    /// One narrative line: its text or localization key, whether a character is shown, which
    /// character, where it stands, and with which animation.
    /// </summary>
    [System.Serializable]
    public class NarrativeInfo : System.Object
    {
        [Include][SerializeField]
        public string _narrative;

        [Include][SerializeField]
        public bool _useLocalize;

        [Include][SerializeField]
        public string _localizeGroup;

        [Include][SerializeField]
        public string characterId;

        [Include][SerializeField]
        public NarrativeCharPosAction Position;

        [Include][SerializeField]
        public string animationName;

        [Include][SerializeField]
        public bool _hasCharacter = true;
    }

	[System.Serializable]
	[CreateActionMenu("Action/Dialog/Show chain narrative dialog", "Show chain narrative dialog")]
	[ActionInfo("Show a list of narrative dialog which will not close then show the dialog over and over")]
	public class ActionShowChainNarrative : GraphBaseAction
	{
	    [Inject]
        private ModuleManager _moduleManager;
        [Inject]
        private LocalizationManager _localizationMgr;

        /// <summary>
        /// When true, the graph moves on while the dialog is still open.
        /// </summary>
        public bool forcedFinish;

        [Include][SerializeField]public List<NarrativeInfo> narratives = new List<NarrativeInfo>();
        
        public override void OnEnter()
	    {
            base.OnEnter();
            Run();
            if (forcedFinish)
            {
                Finish();   
            }
	    }

	    void Run()
	    {
            string narrative = ConstructNarrative();
            _moduleManager.Show(Dialogs.NarrativeDialog, narrative, false).OnHide(() => { Finish(); });
	    }

	    /// <summary>
	    /// Example: two entries for character a at position P, the first with no animation, give
	    /// {loadcharacter=a}{charactershow=true}{characterpos=p}Hi{wc}{charactershow=true}{characterpos=p}Bye,
	    /// where p is the lowercase enum name.
	    /// </summary>
	    protected string ConstructNarrative()
	    {
	        string narrative = String.Empty;
	        // Remembers the last character loaded, so the load tag is written only when the
	        // speaker changes; entries without a character do not reset it.
	        string charId = String.Empty;
            for (int i = 0, narrativesCount = narratives.Count; i < narrativesCount; i++)
	        {
	            NarrativeInfo narrativeData = narratives[i];
	            string prefix = String.Empty;
	            if(narrativeData._hasCharacter)
                {
                    if(charId!=narrativeData.characterId)
	                {
                        if(!String.IsNullOrEmpty(narrativeData.animationName))
                        {
                            // Doubled braces are format escapes, so the output holds single
                            // braces; the position enum name is lower-cased.
                            prefix = string.Format("{{loadcharacter={0}}}{{charactershow=true}}{{characterpos={1}}}{{characteraction={2}}}",
                                narrativeData.characterId, narrativeData.Position.ToString().ToLower(), narrativeData.animationName);
                        }
                        else
                        {
                            prefix = string.Format("{{loadcharacter={0}}}{{charactershow=true}}{{characterpos={1}}}",
                                narrativeData.characterId, narrativeData.Position.ToString().ToLower());
                        }
                        charId = narrativeData.characterId;
                    }
                    else
                    {
                        // Same speaker as before, so only the show and position tags are emitted
                        // and the character is not reloaded.
                        prefix = string.Format("{{charactershow=true}}{{characterpos={0}}}",
                                    narrativeData.Position.ToString().ToLower());
                    }
                }
	            else
	            {
                    prefix = "{charactershow=false}";
	            }

                if (narrativeData._useLocalize)
	            {
	                narrative += prefix + _localizationMgr.GetString(narrativeData._localizeGroup, narrativeData._narrative);
	            }
	            else
	            {
	                narrative += prefix + narrativeData._narrative;
	            }
	            
	            // {wc} goes between entries only, never after the last one.
	            if (i < narrativesCount-1)
	            {
					narrative += "{wc}";   
	            }
	        }

	        return narrative;
	    }
	}
}
