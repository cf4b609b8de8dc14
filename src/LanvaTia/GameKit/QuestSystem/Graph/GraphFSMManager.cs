/*
 * Loads each configured quest graph asset from an asset bundle and starts graphs by putting each
 * on a new child GameObject as a MonoGraphFSM. Running graphs are tracked by GraphName. Initialize
 * must run first to fill the loaded list. RunAutoGraph then starts the startup graphs, and
 * RunGraph starts one by name or from a save model. Both skip graphs that are already running or
 * whose graph name or quest id QuestManager reports complete. ExportSaveModel gathers saves from
 * running graphs, MonoGraphFSM removes its own entry through EndRunningFSM when it finishes, and
 * Cleanup destroys every child and forgets all running graphs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.GameKit.QuestSystem.Graph
{
    using LanvaTia.App.Core;
    using LanvaTia.App.Core.AssetManagement;
    using LanvaTia.GameKit.QuestSystem.Core;
    using LanvaTia.GameKit.QuestSystem.Core.Model;
    using LanvaTia.GameKit.QuestSystem.Model;
    using Zenject;

    public class GraphFSMManager : AbstractGameSystem
    {
        [Inject]
        private AssetManager _assetManager;

        [Inject]
        private QuestManager _questManager;

        [Inject]
        private DiContainer _container;

        private string _bundleName;
        private QuestConfig _config;

        /// <summary>
        /// The subset of loaded graphs whose config says RunAtStartUp.
        /// </summary>
        private List<GraphFSM> _autoRunFSM = new List<GraphFSM>();
        private List<GraphFSM> _fsm = new List<GraphFSM>();
        /// <summary>
        /// Running graphs keyed by GraphName; a second graph with the same name can't be started
        /// while the first runs.
        /// </summary>
        private Dictionary<string, GraphFSM> _activeFsm = new Dictionary<string, GraphFSM>();

        /// <summary>
        /// Assets that fail to load are skipped. The config's QuestId replaces whatever the asset
        /// held.
        /// </summary>
        public void Initialize(QuestConfig config) {
            _config = config;
            _bundleName = config.AssetBundleGroupName;
            foreach (QuestModel graphId in _config.quest)
            {
                GraphFSM asset = null;
                asset = _assetManager.LoadAsset<GraphFSM>(_bundleName, graphId.GraphId, true);
                if (asset != null) {
                    asset.QuestId = graphId.QuestId;
                    _fsm.Add(asset);

                    // Only RunAtStartUp quests are started by RunAutoGraph; others wait for a RunGraph
                    // call.
                    if (graphId.Activation == ActivationType.RunAtStartUp) {
                        _autoRunFSM.Add(asset);
                    }
                }
            }
        }

        public void RunAutoGraph() {
            foreach (GraphFSM fsm in _autoRunFSM) {
                // Graphs already running are skipped, so calling this again does not start
                // duplicates.
                if (!_activeFsm.ContainsKey(fsm.GraphName))
                {
                    // Check FSM already been completed
                    if (_questManager.CheckQuestComplete(fsm.GraphName))
                        continue;

                    // Check Quest already been completed
                    if (_questManager.CheckQuestComplete(fsm.QuestId))
                        continue;

                    CreateMonoGraph(fsm);
                    _activeFsm.Add(fsm.GraphName, fsm);
                }
            }
        }

        /// <summary>
        /// Does nothing when the named graph is not among the loaded ones. The questId argument
        /// replaces the graph's QuestId before it starts.
        /// </summary>
        public void RunGraph(string fsmName, string questId) {
            if (_activeFsm.ContainsKey(fsmName))
                return;

            // Check FSM already been completed
            if (_questManager.CheckQuestComplete(fsmName))
                return;

            // Check Quest already been completed
            if (_questManager.CheckQuestComplete(questId))
                return;

            foreach (GraphFSM fsm in _fsm)
            {
                if (fsm.GraphName == fsmName)
                {
                    fsm.QuestId = questId;
                    CreateMonoGraph(fsm);
                    _activeFsm.Add(fsm.GraphName, fsm);
                    return;
                }
            }
        }

        /// <summary>
        /// Same checks as the name overload. The model is passed on so MonoGraphFSM imports it
        /// before initializing the graph.
        /// </summary>
        public void RunGraph(QuestSaveModel model) {
            if (_activeFsm.ContainsKey(model.GraphName))
                return;

            // Check FSM already been completed
            if (_questManager.CheckQuestComplete(model.GraphName))
                return;

            // Check Quest already been completed
            if (_questManager.CheckQuestComplete(model.QuestId))
                return;

            foreach (GraphFSM fsm in _fsm)
            {
                if (fsm.GraphName == model.GraphName)
                {
                    fsm.QuestId = model.QuestId;
                    CreateMonoGraph(fsm, model);
                    _activeFsm.Add(fsm.GraphName, fsm);
                    return;
                }
            }
        }

        /// <summary>
        /// One save per running graph; graphs that finished and removed themselves are not
        /// included.
        /// </summary>
        public List<QuestSaveModel> ExportSaveModel()
        {
            List<QuestSaveModel> models = new List<QuestSaveModel>();
            foreach (var fsm in _activeFsm) {
                models.Add(fsm.Value.Export());
            }
            return models;
        }

        /// <summary>
        /// Injection of the new GameObject must come before mono.Initialize, which uses the
        /// injected container and managers. An empty QuestId falls back to the graph name, so
        /// completion is recorded under a non-empty id.
        /// </summary>
        protected void CreateMonoGraph(GraphFSM fsm, QuestSaveModel model = null) {
            GameObject go = new GameObject(fsm.GraphName);
            go.transform.SetParent(this.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            if (string.IsNullOrEmpty(fsm.QuestId))
            {
                fsm.QuestId = fsm.GraphName;
            }
            MonoGraphFSM mono =  go.AddComponent<MonoGraphFSM>();
            _container.InjectGameObject(go);
            mono.Initialize(fsm, model);
            _questManager.TrackActiveQuest();
        }

        public void Cleanup()
        {
            // Destroy takes effect only at the end of the frame, so the children are also detached
            // to empty this transform at once. Each still-running MonoGraphFSM calls OnExit on its
            // graph when destroyed.
            for (int i = transform.childCount - 1; i >= 0 ; i--) {
                GameObject.Destroy(transform.GetChild(i).gameObject);
            }

            transform.DetachChildren();
            _activeFsm.Clear();
            if (!string.IsNullOrEmpty(_bundleName))
            {
                _assetManager.RenewAssetBunlde(_bundleName);
            }
        }

        public GraphFSM GetRunningFSM(string graphName) {
            // Only graphs that are currently running; GetFSM searches every loaded graph.
            if (_activeFsm.ContainsKey(graphName)) {
                return _activeFsm[graphName];
            }
            return null;
        }

        /// <summary>
        /// Called by MonoGraphFSM when its graph exits; unknown names are ignored.
        /// </summary>
        public void EndRunningFSM(string graphName) {
            if (_activeFsm.ContainsKey(graphName))
            {
                _activeFsm.Remove(graphName);
            }
        }

        public List<GraphFSM> GetRunningFSMs()
        {
            List<GraphFSM> fsmList = new List<GraphFSM>();
            foreach (var fsm in _activeFsm)
            {
                fsmList.Add(fsm.Value);
            }
            return fsmList;
        }

        public GraphFSM GetFSM(string graphName) {
            foreach (var fsm in _fsm) {
                if (fsm.GraphName == graphName) {
                    return fsm;
                }
            }
            return null;
        }

        /// <summary>
        /// Only the graph-name key is checked, not the quest id.
        /// </summary>
        public bool HasFsmComplete(string graphName)
        {
            return _questManager.CheckQuestComplete(graphName);
        }
    }
}
