/*
 * Drives one GraphFSM from a coroutine on its own GameObject and turns the graph's exit into quest
 * completion. Initialize, called by GraphFSMManager after injection or from Start for a graph set
 * in the inspector, injects the graph, imports any save, initializes and enters it, then loops
 * OnUpdate. Once the exit event fires, the loop destroys the GameObject and reports to
 * GraphFSMManager and QuestManager.
 */
using UnityEngine;
using System.Collections;
using Zenject;
using LanvaTia.GameKit.QuestSystem.Core;

namespace LanvaTia.GameKit.QuestSystem.Graph
{
    using LanvaTia.GameKit.QuestSystem.Core.Model;
    using Zenject;

    public class MonoGraphFSM : MonoBehaviour
    {
        [SerializeField]
        private GraphFSM _fsm;

        [Inject]
        private DiContainer _container;

        [Inject]
        private QuestManager _questManager;

        [Inject]
        private GraphFSMManager _fsmManager;

        /// <summary>
        /// OnDestroy also reads this to tell whether the graph still needs OnExit.
        /// </summary>
        private bool _isRunUpdate = false;
        private bool _hasInitialize = false;

        /// <summary>
        /// Returns false without doing anything on a second call or for an inactive graph.
        /// </summary>
        public bool Initialize(GraphFSM fsm, QuestSaveModel model = null) {
            if (_hasInitialize)
                return false;

            if (!fsm.Active)
                return false;

            _hasInitialize = true;

            _fsm = fsm;
            _container.Inject(_fsm);
            IGraphInjectable mono = _fsm as IGraphInjectable;
            if (mono != null)
            {
                mono.InvokeInject(_container);
            }
            if (model != null) {
                _fsm.Import(model);
            }
            _fsm.Intialize();
            _isRunUpdate = true;
            // ExitFSM stops the loop after the current frame, which then tears the graph down and
            // records completion. Attached before OnEnter, so an exit from OnEnter is seen too.
            _fsm.exit += () =>
            {
                _isRunUpdate = false;
            };
            _fsm.OnEnter();

            StartCoroutine(DoUpdate());
            return true;
        }

        void Start() {
            if (_fsm != null && !_hasInitialize)
            {
                Initialize(_fsm);
            }
        }

        /// <summary>
        /// OnUpdate runs at least once, and the flag is checked after the yield.
        /// </summary>
        private IEnumerator DoUpdate() {
            do
            {
                _fsm.OnUpdate();
                yield return null;
            } while (_isRunUpdate);

            Destroy(this.gameObject);
            _fsmManager.EndRunningFSM(_fsm.GraphName);
            _questManager.CompleteQuest(_fsm.QuestId);
        }

        void OnDestroy() {
            // A graph that already exited through ExitFSM had OnExit called there, so it is not
            // exited again.
            if (_isRunUpdate) {
                _fsm.OnExit();
            }
        }

    }
}
