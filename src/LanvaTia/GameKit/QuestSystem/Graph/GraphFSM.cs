/*
 * A quest graph kept as a Unity asset. It holds a list of GraphState nodes, an entry node and a
 * separate list of resume nodes, and an outside owner drives it one frame at a time. The owner
 * calls InvokeInject, optionally Import, then Intialize and OnEnter, then OnUpdate every frame.
 * Transition only records the next node; the actual switch happens at the start of the following
 * OnUpdate. While a resume node is set and resuming, OnEnter, OnUpdate and OnExit go to it instead
 * of the current node until EndResumeState. Export and Import turn the running position into a
 * QuestSaveModel, and the Edit Mode members build and edit the node lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LanvaTia.GameKit.QuestSystem.Graph
{
    using Core.Model;
    using Decision;
    using Action;
    using Transition;
    using Zenject;
    using State;
    using Core;

    [System.Serializable]
    [CreateAssetMenu(menuName = "Quest System/Quest Graph", fileName = "NewGraph")]
    public class GraphFSM : ScriptableObject, IGraphInjectable
    {
        /// <summary>
        /// Read by MonoGraphFSM.Initialize, which refuses to start the graph when this is false.
        /// </summary>
        public bool Active = true;

        /// <summary>
        /// Used by GraphFSMManager as the key of its running-graph dictionary; OnEnable fills it
        /// from the asset name when empty.
        /// </summary>
        [TinyJSON.Include]
        [SerializeField]
        protected string _graphName;
        /// <summary>
        /// Defaults to GraphName in OnEnable, and GraphFSMManager overwrites it from the quest
        /// config or the RunGraph arguments.
        /// </summary>
        public string QuestId;
        public string GraphName
        {
            get
            {
                return _graphName;
            }
            set
            {
                _graphName = value;
            }
        }
        /// <summary>
        /// The Edit Mode methods keep this pointing at states[0], so the first element of states is
        /// the entry node.
        /// </summary>
        [TinyJSON.Include]
        [SerializeField]
        private GraphState _entry;
        public GraphState Entry { get { return _entry; } }

        /// <summary>
        /// Runtime only, so Unity does not write it into the asset; ExitFSM sets it.
        /// </summary>
        [NonSerialized]
        [TinyJSON.Include]
        protected bool _finished = false;
        public bool Finished
        {
            get { return _finished; }
            set { _finished = value; }
        }

        /// <summary>
        /// Intialize uses this to choose between starting at the entry node and re-initializing a
        /// restored current node. Import sets it from the save and clears it when the saved node
        /// can't be found.
        /// </summary>
        [NonSerialized]
        [TinyJSON.Include]
        protected bool _entered = false;
        public bool Entered
        {
            get { return _entered; }
            set { _entered = value; }
        }

        /// <summary>
        /// A pending transition, applied and cleared at the start of the next OnUpdate.
        /// </summary>
        [NonSerialized]
        [TinyJSON.Include]
        private GraphState _nextState = null;

        [NonSerialized]
        [TinyJSON.Include]
        private GraphState _currentState = null;

        /// <summary>
        /// Chosen by name from resumeState in SetResumeState, and only consulted while _isResuming
        /// is true.
        /// </summary>
        [NonSerialized]
        private GraphState _currentResumeState = null;

        /// <summary>
        /// Name lookup over states, built by MakeDictionary. It stays empty until Intialize or
        /// Import runs, so GetState returns null before then.
        /// </summary>
        private Dictionary<string, GraphState> _stateDict = new Dictionary<string, GraphState>();
        public List<GraphState> states = new List<GraphState>();
        public List<GraphState> resumeState = new List<GraphState>();


        /// <summary>
        /// Raised by ExitFSM after OnExit has run and _finished is set.
        /// </summary>
        public event System.Action exit;

        /// <summary>
        /// Returns null for a null or empty name, for an unknown name, or before the dictionary has
        /// been built.
        /// </summary>
        public GraphState GetState(string stateName) {
            if (string.IsNullOrEmpty(stateName)) return null;

            if (_stateDict.ContainsKey(stateName))
            {
                return _stateDict[stateName];
            }
            return null;
        }

        public void SetEntryState(GraphState state) {
            _entry = state;
        }

        /// <summary>
        /// Unlike GetState, this throws when the name is not found.
        /// </summary>
        public void SetEntryState(string stateName)
        {
            GraphState State = GetState(stateName);
            if (State == null) {
                throw new ArgumentNullException(stateName, "Can't find state");
            }
            _entry = State;
        }

        /// <summary>
        /// Queues the named node through Transition, then imports it with no action data at
        /// activeActionIndex, so it starts from that action when the next OnUpdate switches to it.
        /// An unknown name only logs an error.
        /// </summary>
        public void SetActiveState(string stateName, int activeActionIndex = 0)
        {
            if (_stateDict.ContainsKey(stateName)) {
                this.Transition(_stateDict[stateName]);
                if (_nextState != null) {
                    _nextState.Import(null, activeActionIndex);
                }
            }
            else
            {
                Debug.LogError(string.Format("[Graph {1}]Cant find state {0}", stateName, GraphName));
            }
        }

        /// <summary>
        /// Returns early without an entry node, and in that case the dictionary is not built. On
        /// the first run the entry node becomes current and active. Once Entered is true (for
        /// example after Import), only the restored current node is re-initialized, and it is not
        /// marked active here.
        /// </summary>
        public virtual void Intialize() 
        {
            if (_entry == null) return;
            MakeDictionary();
            if (!_entered) {
                _entered = true;
                _entry.Intialize(this);
                _entry.Active = true;
                _currentState = _entry;
            } else {
                if (_currentState != null) {
                    _currentState.Intialize(this);
                }
            }

            if (_currentResumeState != null)
            {
                _currentResumeState.Intialize(this);
            }
        }

        /// <summary>
        /// While resuming, the current node's OnEnter is skipped; EndResumeState calls it later.
        /// </summary>
        public virtual void OnEnter()
        {
            if (_isResuming && _currentResumeState != null && !_currentResumeState.Finished)
            {
                _currentResumeState.OnEnter();
                return;
            }
            // _currentState must already be set by Intialize or Import.
            _currentState.OnEnter();
        }

        public virtual void OnExit() {
            if (_isResuming && _currentResumeState != null && !_currentResumeState.Finished)
            {
                _currentResumeState.OnExit();
                return;
            }
            _currentState.OnExit();
        }

        /// <summary>
        /// While an unfinished resume node is running, the regular node is not updated and any
        /// queued transition waits.
        /// </summary>
        public virtual void OnUpdate() {
            if (_isResuming && _currentResumeState != null && !_currentResumeState.Finished)
            {
                _currentResumeState.OnUpdate(this);
                return;
            }

            // Handle transition
            if (_nextState != null) {
                // The old node exits and is deactivated before the new one is activated,
                // initialized and entered, and the new node then updates in the same frame.
                // Example: if Transition(B) is called during A's update in frame 1, then frame 2
                // exits A, enters B and runs B.OnUpdate.
                _currentState.OnExit();
                _currentState.Active = false;
                _currentState = _nextState;
                _nextState = null;
                _currentState.Active = true;
                _currentState.Intialize(this);
                _currentState.OnEnter();
            }

            _currentState.OnUpdate(this);
        }

        public virtual void Transition(GraphState nextState) {
            _nextState = nextState;
        }

        /// <summary>
        /// Dictionary.Add throws if two states share a StateName.
        /// </summary>
        private void MakeDictionary()
        {
            _stateDict.Clear();
            for (int i =0; i< states.Count; i++) {
                _stateDict.Add(states[i].StateName, states[i]);
            }
        }

        /// <summary>
        /// Exits the active node first, then marks the graph finished, then notifies listeners.
        /// MonoGraphFSM's listener ends its update loop.
        /// </summary>
        public void ExitFSM() {
            OnExit();
            _finished = true;
            if (exit != null)
            {
                exit();
            }
        }

        // Dependency Injections
        public void InvokeInject(DiContainer container)
        {
            // Each non-null node, normal or resume, is injected, and a node that implements
            // IGraphInjectable then passes the container on to its own parts.
            foreach(var a in states) {
                if (a == null) continue;
                container.Inject(a);
                IGraphInjectable mono = a as IGraphInjectable;
                if (mono != null) { 
                    mono.InvokeInject(container);
                }
            }

            foreach (var a in resumeState)
            {
                if (a == null) continue;
                container.Inject(a);
                IGraphInjectable mono = a as IGraphInjectable;
                if (mono != null)
                {
                    mono.InvokeInject(container);
                }
            }
        }

        // Save States
        public QuestSaveModel Export() {
            // HasEntered is saved so that Import plus Intialize resumes the current node rather
            // than restarting at the entry.
            QuestSaveModel model = new QuestSaveModel();
            model.GraphName = GraphName;
            model.QuestId = QuestId;
            model.HasEntered = Entered;

            if (_currentResumeState != null)
            {
                model.ResumeStateName = _currentResumeState.StateName;
            }
            else {
                // An empty name means no resume node, and Import only resumes when the name is
                // non-empty.
                model.ResumeStateName = string.Empty;
            }

            // A save point set by SetAsSaveState or Import takes priority over the running node,
            // so the save can hold a position behind where the graph actually is. With neither,
            // ActiveState is left unset.
            if (_saveState != null)
            {
                model.ActiveState = new GraphStateSaveModel();
                model.ActiveState.StateName = _saveState.StateName;
                model.ActiveState.IsSequence = _saveState.IsSequence;
                model.ActiveState.ActiveActionIndex = _saveState.GetSaveActiveActionIndexWithoutNeedTraceFromActiveIndex();
                model.ActiveState.Actions = _saveState.Export();
            }
            else if (_currentState != null)
            {
                model.ActiveState = new GraphStateSaveModel();
                model.ActiveState.StateName = _currentState.StateName;
                model.ActiveState.IsSequence = _currentState.IsSequence;
                model.ActiveState.ActiveActionIndex = _currentState.GetSaveActiveActionIndex();
                model.ActiveState.Actions = _currentState.Export();
            }
            return model;
        }

        /// <summary>
        /// Can run before Intialize (MonoGraphFSM calls Import first), so the dictionary is built
        /// here when it is still empty.
        /// </summary>
        public void Import(QuestSaveModel data) {
            if (data == null) return;
            if (_stateDict.Count == 0 && states.Count > 0) {
                MakeDictionary();
            }

            Entered = data.HasEntered;
            if (!string.IsNullOrEmpty(data.ResumeStateName))
            {
                _isResuming = true;
                SetResumeState(data.ResumeStateName);
            }

            // The restored node is also made the save point, so an immediate Export writes the
            // same position back.
            _currentState = GetState(data.ActiveState.StateName);
            _saveState = _currentState;
            if (_currentState != null)
            {
                _currentState.Import(data.ActiveState.Actions, data.ActiveState.ActiveActionIndex);
            }
            else {
                // An unknown saved node name clears Entered, so the next Intialize starts from the
                // entry node.
                Entered = false;
            }
        }

        /*
         * Debug Feature
         */

        public void AdvanceToState(int stateIndex, int actionIndex) {
            // Debug jump along the chain GetDebugNodeTraversal builds. The index is a position in
            // that chain, and if the current node is not in the chain, the walk starts from
            // position 0.
            List<GraphState> traversal = GetDebugNodeTraversal();
            int currentIndex = 0;
            if (_currentState != null) {
                for (int i = 0; i < traversal.Count; i++) {
                    if (traversal[i] == _currentState) {
                        currentIndex = i;
                        break;
                    }
                }
            }

            if (stateIndex < currentIndex) {
                Debug.LogError("Can't backtrack to completed state");
                return;
            }

            // The current node is not re-initialized, while each later node is. Example: for the
            // chain [A, B, C] with B current, stateIndex 2 runs B.RunAsDebug(), then C.Intialize,
            // then C.RunAsDebug(actionIndex); C becomes current and enters, and the pending
            // transition is dropped. An index past the end runs every remaining node without
            // changing the current node.
            for (int i = currentIndex; i < traversal.Count; i++) {
                if (i > currentIndex) {
                    traversal[i].Intialize(this);
                }

                if (i == stateIndex)
                {
                    traversal[i].RunAsDebug(actionIndex);

                    _currentState = traversal[i];
                    _currentState.OnEnter();
                    _nextState = null;
                    break;
                }
                else
                {
                    traversal[i].RunAsDebug();
                }
            }
        }

        public void AdvanceToState(string stateName, int actionIndex)
        {
            // Same walk as the index overload, but the target is matched by StateName. Because the
            // search starts at the current node, names earlier in the chain are never matched.
            List<GraphState> traversal = GetDebugNodeTraversal();
            int currentIndex = 0;
            if (_currentState != null)
            {
                for (int i = 0; i < traversal.Count; i++)
                {
                    if (traversal[i] == _currentState)
                    {
                        currentIndex = i;
                        break;
                    }
                }
            }

            for (int i = currentIndex; i < traversal.Count; i++)
            {
                if (i > currentIndex)
                {
                    traversal[i].Intialize(this);
                }

                if (traversal[i].StateName == stateName)
                {
                    traversal[i].RunAsDebug(actionIndex);

                    _currentState = traversal[i];
                    _currentState.OnEnter();
                    _nextState = null;
                    break;
                }
                else
                {
                    traversal[i].RunAsDebug();
                }
            }
        }

        public void AdvanceToComplete() {
            // Runs every node from the current one to the end of the chain in debug mode, without
            // changing _currentState or calling OnEnter.
            List<GraphState> traversal = GetDebugNodeTraversal();
            int currentIndex = 0;
            if (_currentState != null)
            {
                for (int i = 0; i < traversal.Count; i++)
                {
                    if (traversal[i] == _currentState)
                    {
                        currentIndex = i;
                        break;
                    }
                }
            }

            for (int i = currentIndex; i < traversal.Count; i++)
            {
                if (i > currentIndex)
                {
                    traversal[i].Intialize(this);
                }
                traversal[i].RunAsDebug();
            }
        }

        /// <summary>
        /// Save point that Export prefers over the running node; it is set by SetAsSaveState and
        /// Import.
        /// </summary>
        [NonSerialized] 
        private GraphState _saveState = null;

        [NonSerialized]
        [Inject]
        private QuestManager _questManager;

        /// <summary>
        /// An unknown name clears the save point, so Export falls back to the current node. With
        /// forcedSave, QuestManager saves immediately when it has been injected.
        /// </summary>
        public void SetAsSaveState(string stateName, bool forcedSave = false) {
            _saveState = GetState(stateName);
            if (forcedSave && _questManager != null) {
                _questManager.Save();
            }
        }

        #region Resume State

        /// <summary>
        /// Set only by Import when the save names a resume node, and cleared by EndResumeState.
        /// </summary>
        [NonSerialized]
        private bool _isResuming = false;

        /// <summary>
        /// An unknown name leaves the previous resume node in place.
        /// </summary>
        public void SetResumeState(string stateName)
        {
            foreach (var state in resumeState) {
                if (state.StateName == stateName) {
                    _currentResumeState = state;
                    return;
                }
            }
        }

        /// <summary>
        /// Hands control back to the regular node: the resume node exits, and the current node gets
        /// the OnEnter that was skipped while resuming.
        /// </summary>
        public void EndResumeState() {
            _isResuming = false;
            if (_currentResumeState != null) {
                _currentResumeState.OnExit();
                if (_currentState != null) {
                    _currentState.OnEnter();
                }
            }
        }

        #endregion

        #region Edit Mode

        /// <summary>
        /// Runs when the asset loads. It fills in missing names, moves an existing entry to
        /// states[0], points each state back at this graph, gives each state a base transition if
        /// it has none, and drops null list entries.
        /// </summary>
        private void OnEnable()
        {
            if (string.IsNullOrEmpty(GraphName))
            {
                GraphName = this.name;
            }
            if (string.IsNullOrEmpty(QuestId))
            {
                QuestId = GraphName;
            }

            if (_entry != null && states.Count > 0) {
                _entry = states[0];
            }
            

            foreach (var state in states)
            {
                if (state == null || this == null) continue;
                state.FSM = this;
                if (state.Transition == null)
                {
                    state.CreateTransition(typeof(GraphBaseTransition));
                }
            }

            // Nulls are removed only after the loop, which skips them.
            states.RemoveAll(x => x == null);
            resumeState.RemoveAll(x => x == null);
        }

        public T AddNode<T>() where T : GraphState {
            return AddNode(typeof(T), string.Empty) as T;
        }

        /// <summary>
        /// Every edit that changes the node list resets the entry to states[0].
        /// </summary>
        public virtual GraphState AddNode(Type type, string nodeName = "")
        {
            GraphState state = ScriptableObject.CreateInstance(type) as GraphState;
            states.Add(state);
            
            state.FSM = this;
            state.CreateTransition(typeof(GraphBaseTransition));

            if (states.Count > 0)
            {
                _entry = states[0];
            }
            return state;
        }

        public virtual GraphState CopyNode(GraphState original)
        {
            // The clone gets UnConnect, then a fresh base transition, and each of the original's
            // decisions and actions is passed to CopyDecision and CopyAction.
            GraphState node = GameObject.Instantiate(original);
            node.UnConnect();
            states.Add(node);
            node.FSM = original.FSM;

            if (original.Transition != null) { 
                node.CreateTransition(typeof(GraphBaseTransition));
                foreach (var decision in original.Transition.decision) {
                    node.CopyDecision(decision);
                }
            }

            foreach (var action in original.Actions) {
                node.CopyAction(action);
            }

            if (states.Count > 0)
            {
                _entry = states[0];
            }
            return node;
        }

        /// <summary>
        /// Clears the node's connections, transition and actions before dropping it; the entry
        /// falls back to the new first node, or to null when the list is empty.
        /// </summary>
        public virtual void RemoveNode(GraphState node) {
            node.ClearConnections();
            node.ClearTransition();
            node.ClearActions();

            states.Remove(node);
            if (states.Count > 0)
            {
                _entry = states[0];
            }
            else
            {
                _entry = null;
            }
        }

        public virtual void Clear() {
            _entry = null;
            // Iterates backwards because RemoveNode removes from states while the loop runs.
            for (int i = states.Count -1; i >= 0; i--)
            {
                RemoveNode(states[i]);
            }
            states.Clear();
        }

        public GraphFSM Copy() {
            // Unity's Instantiate returns a new instance of this asset.
            GraphFSM baseClone = GameObject.Instantiate(this);
            return baseClone;
        }

        public virtual void UpdateNodeEntry() {
            if (states.Count > 0)
            {
                _entry = states[0];
            }
        }

        /// <summary>
        /// Starts at the entry node and follows only the first decision of each node, stopping at a
        /// node with no transition, no decisions or a null target. It returns an empty list when
        /// there is no entry or no states.
        /// </summary>
        public List<GraphState> GetDebugNodeTraversal() {
            List<GraphState> statesList = new List<GraphState>();
            if (states.Count > 0 && _entry != null) {
                statesList.Add(_entry);
                GraphState state = _entry;
                do
                {
                    GraphState nextState = null;
                    if (state.Transition != null && state.Transition.decision.Count > 0 )
                    {
                        nextState = state.Transition.decision[0].NextState;
                        if (nextState != null)
                        {
                            statesList.Add(nextState);
                        }
                    }
                    state = nextState;
                } while (state != null);
            }
            return statesList;           
        } 

        /// <summary>
        /// Unlike AddNode, a resume node gets no transition and does not affect the entry node.
        /// </summary>
        public virtual GraphState AddResumeNode(Type type, string nodeName = "")
        {
            GraphState state = ScriptableObject.CreateInstance(type) as GraphState;
            resumeState.Add(state);
            state.FSM = this;
            return state;
        }

        /// <summary>
        /// Cleans up the node the same way RemoveNode does, but removes it from resumeState.
        /// </summary>
        public virtual void RemoveResumeNode(GraphState node){
            node.ClearConnections();
            node.ClearTransition();
            node.ClearActions();

            resumeState.Remove(node);
        }

        #endregion

    }
}
