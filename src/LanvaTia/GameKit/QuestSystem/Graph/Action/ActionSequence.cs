using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Framework.Graph.Visualize.Core;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    /// <summary>
    /// Sequences of action , add by priority from lower to higher priority
    /// so, beginning of series are the lowest priority which is executed first
    /// and end of the series can bring a action of higher priority
    /// </summary>
    [Serializable]
    [CreateAssetMenu(menuName = "Quest System/Run sequences of action", fileName = "ActionSequences")]
    [CreateActionMenu("Action/Utility/Run sequences action", "Run sequences action")]
    [ActionInfo("**NOTE**: This action only used for DEBUG , use it with your own risk.\n" +
                "Trigger sequence of actions that will act after another till all the action had been finished")]
    public class ActionSequence : GraphBaseAction, IGraphInjectable
    {
        #region --- Information Data ---
        const string KEY_ACTIVE_ACTION_INDEX = "key_active_action_index";
        #endregion

        #region --- Data ---

        [SerializeField] private List<GraphBaseAction> _actions = new List<GraphBaseAction>();
        // Active action execution index.
        private int _activeActionIndex = -1;
        /// <summary>
        /// Current active action being executed.
        /// </summary>
        private GraphBaseAction _currentActiveAction = null;
        #endregion
        #region --- Public Method ---
        /// <summary>
        /// Call when action is activate.
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
            // Every child is reset and re-initialised on each entry, so a restored index starts
            // its action fresh.
            for (int i = 0; i < _actions.Count; ++i)
            {
                _actions[i].Initialize(_state);
                _actions[i].Finished = false;
                _actions[i].Enable = false;
                _actions[i].Entered = false;
            }
        
            // First execution.
            if (_activeActionIndex == -1 || _activeActionIndex >= _actions.Count)
            {
                _activeActionIndex = 0;
            }
            _currentActiveAction = _actions[_activeActionIndex];
            ActivateActions(_currentActiveAction);
        }

        /// <summary>
        /// Call on update.
        /// </summary>
        public override void OnUpdate()
        {
            base.OnUpdate();
            // Only one child is active at a time; the next one starts on the first update after
            // the current one finishes, so every step takes at least one frame.
            if (_currentActiveAction!= null)
            {
                if (!_currentActiveAction.Finished)
                {
                    // To buy the time, continue updating the current active action.
                    _currentActiveAction.OnUpdate();
                }
                else
                {
                    // Downgrade before move on.
                    _currentActiveAction.OnExit();
                
                    // Set next action.
                    ++_activeActionIndex;
                    if( _activeActionIndex < _actions.Count )
                    {
                        _currentActiveAction = _actions[_activeActionIndex];
                        ActivateActions(_currentActiveAction);
                    }
                    else
                    {
                        // Finish all tasks.
                        Finish();
                    }
                }            
            }
        }

        /// <summary>
        /// Call when action is downgrade.
        /// </summary>
        public override void OnExit()
        {
            base.OnExit();
            if (_currentActiveAction!=null)
            {
                _currentActiveAction.OnExit();
            }
        }

        /// <summary>
        /// Activate target action.
        /// </summary>
        /// <param name="action"></param>
        protected void ActivateActions(GraphBaseAction action)
        {
            // Guarding on both Entered and Finished means no child is entered twice.
            if ( !action.Entered && !action.Finished )
            {
                action.Enable = true;
                action.OnEnter();
                action.Entered = true;
            }
        }

        /// <summary>
        /// Injecting any dependency for the graph.
        /// </summary>
        /// <param name="container"></param>
        public void InvokeInject(DiContainer container)
        {
            // Children are not injected on their own, so the container has to be passed on here.
            foreach (var action in _actions)
            {
                container.Inject(action);
            }
        }
        #endregion
        #region --- Information Serialization ---

        /// <summary>
        /// Only the index is saved; the state of the children is rebuilt when the sequence is
        /// entered again.
        /// </summary>
        public override void ComposeInformationData()
        {
            base.ComposeInformationData();
            _informationData[KEY_ACTIVE_ACTION_INDEX] = _activeActionIndex;
        }

        public override void DecomposeInformationData()
        {
            base.DecomposeInformationData();
            if (_informationData.ContainsKey(KEY_ACTIVE_ACTION_INDEX))
            {
                // The cast needs a boxed int; a value of any other type stored under this key
                // throws.
                _activeActionIndex = (int)_informationData[KEY_ACTIVE_ACTION_INDEX];
            }
        }
        #endregion
    }
}
