/*
 * Finds the module whose meta name equals dialogName by scanning Modules._metas, then sets that
 * module's GameObject active or inactive according to show. The action finishes at once and does
 * not wait for any transition.
 */
using Zenject;
using Framework.Graph.Visualize.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action {
    [System.Serializable]
    [CreateActionMenu("Action/Interaction/Show or hide specific module", "Show/Hide module")]
    [ActionInfo("Show or Hide the dialog")]
    public class ActionShowHideModule: GraphBaseAction {

        public bool show;

        [DialogId(true)]
        public string dialogName;

        [Inject]
        ModuleManager _module;

        public override void OnEnter()
        {
            base.OnEnter();

            // Stays -1 when no meta name matches dialogName; the first match wins.
            var module = -1;
            foreach (var meta in Modules._metas) {
                if (meta.Value.name == dialogName) {
                    module = meta.Key;
                    break;
                }
            }

            var Instance = _module.Module<BaseModule>(module);     
            if (Instance != null) {
                Instance.gameObject.SetActive(show);
            }

            Finish();
        }
    }
}
