/*
 * A graph node that runs its actions either one at a time in list order or all at once, then lets
 * its transition's decisions move the machine on. Intialize collects the Active actions and
 * initializes them and the transition. OnEnter starts actions, and each OnUpdate ticks running
 * actions into the finished list, checks the transition and advances a sequence. Export, Import
 * and the save-index methods persist progress by position in the action list, and the remaining
 * members edit actions, decisions and links.
 */
using System;
using System.Collections.Generic;
using Framework.Graph.Visualize.Core;
using TinyJSON;
using UnityEngine;
using Zenject;
using LanvaTia.GameKit.QuestSystem.Core.Model;
using LanvaTia.GameKit.QuestSystem.Graph.Action;
using LanvaTia.GameKit.QuestSystem.Graph.Transition;
using LanvaTia.GameKit.QuestSystem.Graph.Decision;

namespace LanvaTia.GameKit.QuestSystem.Graph.State {
  [Serializable, CreateNodeMenu("Create/Graph State")]
  public class GraphState : ScriptableObject, IGraphInjectable {
    /// <summary>
    /// Used to find this state by name when a decision's target must be resolved through the
    /// machine; OnEnable fills it when empty.
    /// </summary>
    [Include, SerializeField] protected string _stateName;
    [Include, SerializeField] protected string _description;
    [Include, SerializeField] protected List<GraphBaseAction> _actions = new List<GraphBaseAction>();

    [NonSerialized, Include] protected bool _isActive;
    /// <summary>
    /// -1 means no action has started yet; a value equal to the action count means a sequence has
    /// run past its last action.
    /// </summary>
    [NonSerialized, Include] protected int _activeActionIndex = -1;

    [NonSerialized] protected GraphBaseAction _activeAction;

    [NonSerialized] protected bool _isInitialized;
    [NonSerialized, Include] protected bool _isFinished;
    [Include, SerializeField] protected bool _isSequence = true;

    /// <summary>
    /// Runtime lists: the actions flagged Active at setup, those started and still running, and
    /// those seen finished.
    /// </summary>
    [NonSerialized] protected List<GraphBaseAction> _activeActions = new List<GraphBaseAction>();
    [NonSerialized] protected List<GraphBaseAction> _updateActions = new List<GraphBaseAction>();
    [NonSerialized] protected List<GraphBaseAction> _finishedActions = new List<GraphBaseAction>();
    [Include, SerializeField] protected GraphBaseTransition _transition;
    [NonSerialized] public GraphFSM FSM;
    public List<GraphBaseDecision> connections = new List<GraphBaseDecision>();
    public Vector2 Position;

    public string StateName {
      get { return _stateName; }
      set { _stateName = value; }
    }
    public string Description {
      get { return _description; }
      set { _description = value; }
    }
    public List<GraphBaseAction> Actions {
      get { return _actions; }
    }
    public bool Active {
      get { return _isActive; }
      set { _isActive = value; }
    }
    public int ActiveActionIndex {
      get { return _activeActionIndex; }
      protected set { _activeActionIndex = value; }
    }
    public GraphBaseAction ActiveAction {
      get { return _activeAction; }
      protected set { _activeAction = value; }
    }

    public bool IsSequence {
      get { return _isSequence; }
      set { _isSequence = value; }
    }
    public bool IsInitialized {
      get { return _isInitialized; }
    }
    public bool Finished {
      get { return _isFinished; }
    }
    public List<GraphBaseAction> ActiveActions {
      get { return _activeActions; }
    }
    public List<GraphBaseAction> UpdateActions {
      get { return _updateActions; }
    }
    public List<GraphBaseAction> FinishedActions {
      get { return _finishedActions; }
    }
    public GraphBaseTransition Transition {
      get { return _transition; }
    }

    /// <summary>
    /// Runs only once until OnExit clears the flag. Every action has its Finished, Enable and
    /// Entered flags reset, but only the ones flagged Active are collected and initialized; the
    /// transition, and through it each decision, is initialized after the actions.
    /// </summary>
    public virtual void Intialize(GraphFSM fsm) {
      if (_isInitialized) {
        return;
      }

      _isInitialized = true;
      _activeActions.Clear();
      foreach (GraphBaseAction action in _actions) {
        if (action.Active) {
          _activeActions.Add(action);
          action.Initialize(this);
        }

        action.Finished = false;
        action.Enable = false;
        action.Entered = false;
      }

      if (_transition != null) {
        _transition.Initialize(this);
      }

      _updateActions.Clear();
      _finishedActions.Clear();
      FSM = fsm;
    }

    /// <summary>
    /// Rebuilds the active list as Intialize does when it is empty. In sequence mode an index past
    /// the end, as Import may set, moves to the first active, unfinished action; for example, with
    /// three actions, index 3 and only action 1 qualifying, it becomes 1. If none qualifies,
    /// nothing starts.
    /// </summary>
    public virtual void OnEnter() {
      if (_activeActions.Count <= 0) {
        _activeActions.Clear();
        foreach (GraphBaseAction action in _actions) {
          if (action.Active) {
            _activeActions.Add(action);
            action.Initialize(this);
          }
          action.Finished = false;
          action.Enable = false;
          action.Entered = false;
        }
      }

      if (!IsSequence) {
        for (int i = 0; i < _activeActions.Count; i++) {
          ActivateActions(_activeActions[i]);
        }
      }
      else {
        if (_activeActions.Count > 0) {
          if (_activeActionIndex >= _actions.Count) {
            int index = 0;
            foreach (GraphBaseAction action in _actions) {
              if (action.Active && !action.Finished) {
                _activeActionIndex = index;
                break;
              }

              index++;
            }

            if (_activeActionIndex >= _actions.Count) {
              return;
            }
          }

          // From the fresh value -1, start at the first action and then skip inactive ones; for
          // example, the list inactive, active ends on index 1.
          if (_activeActionIndex == -1) {
            _activeActionIndex = 0;
          }

          while (_activeActionIndex < _actions.Count && !_actions[_activeActionIndex].Active) {
            _activeActionIndex++;
          }

          if (_activeActionIndex >= _actions.Count) {
            return;
          }

          // This indexes _actions, the same list OnUpdate and the save data index.
          ActiveAction = _actions[_activeActionIndex];
          ActivateActions(ActiveAction);
        }
      }
    }

    /// <summary>
    /// Clearing the flag lets the next Intialize rebuild the runtime lists and reset every action.
    /// </summary>
    public virtual void OnExit() {
      _isInitialized = false;
      foreach (GraphBaseAction action in _actions) {
        action.Reset();
      }
    }

    /// <summary>
    /// Actions are ticked first, then the transition, and only then does a sequence advance. The
    /// transition therefore runs while ActiveAction still points at a finished last action; after
    /// the advance past the end it is null, which the finished decision would reject.
    /// </summary>
    public virtual void OnUpdate(GraphFSM fsm) {
      if (_updateActions.Count > 0) {
        UpdateAction();
      }

      if (_transition != null) {
        UpdateTransition(fsm);
      }

      if (IsSequence && ActiveAction != null && ActiveAction.Finished) {
        ActiveActionIndex++;
        while (ActiveActionIndex < _actions.Count && !_actions[ActiveActionIndex].Active) {
          ActiveActionIndex++;
        }
        if (ActiveActionIndex < _actions.Count) {
          ActiveAction = _actions[ActiveActionIndex];
          ActivateActions(ActiveAction);
        }
        else {
          // Marks the sequence as completed; GetSaveActiveActionIndex then returns the action
          // count.
          ActiveActionIndex = _actions.Count;
          ActiveAction = null;
        }
      }
    }

    protected bool ActivateActions(int index) {
      if (index < 0 || index >= _actions.Count) {
        return false;
      }

      var action = _actions[index];
      ActivateActions(action);
      return true;
    }

    /// <summary>
    /// The Entered guard calls an action's OnEnter only once, so an action restored by Import with
    /// Entered true resumes without re-entering. A finished action goes straight to the finished
    /// list instead of being ticked.
    /// </summary>
    protected void ActivateActions(GraphBaseAction action) {
      if (!action.Entered && !action.Finished) {
        action.Enable = true;
        action.OnEnter();
        action.Entered = true;
      }

      if (!action.Finished) {
        action.Active = true;
        _updateActions.Add(action);
      }
      else {
        _finishedActions.Add(action);
      }
    }

    protected bool CheckAllActionCompleted() {
      return _finishedActions.Count == _activeActions.Count;
    }

    /// <summary>
    /// Finished actions are collected and removed after the loop, because removing from
    /// _updateActions inside the foreach would throw; each gets OnExit in the update where it is
    /// found finished.
    /// </summary>
    protected void UpdateAction() {
      List<GraphBaseAction> tobeRemove = new List<GraphBaseAction>();
      foreach (GraphBaseAction action in _updateActions) {
        if (!action.Finished) {
          action.OnUpdate();
        }
        else {
          action.OnExit();
          if (!_finishedActions.Contains(action)) {
            _finishedActions.Add(action);
          }

          if (!tobeRemove.Contains(action)) {
            tobeRemove.Add(action);
          }
        }
      }

      if (tobeRemove.Count > 0) {
        _updateActions.RemoveAll(act => tobeRemove.Contains(act));
        tobeRemove.Clear();
      }
    }

    protected void UpdateTransition(GraphFSM fsm) {
      if (_transition != null) {
        _transition.UpdateTransition(fsm);
      }
    }

    /// <summary>
    /// Injects each action and the transition with Zenject and recurses into any that implement
    /// IGraphInjectable, so the transition injects its decisions. This must run before Intialize,
    /// because decisions such as the rank decisions use injected fields in their Initialize.
    /// </summary>
    public void InvokeInject(DiContainer container) {
      foreach (var action in _actions) {
        container.Inject(action);
        var gc = action as IGraphInjectable;
        if (gc != null) {
          gc.InvokeInject(container);
        }
      }

      if (_transition != null) {
        container.Inject(_transition);
        IGraphInjectable gc = _transition as IGraphInjectable;
        if (gc != null) {
          gc.InvokeInject(container);
        }
      }
    }

    /// <summary>
    /// Walks back from the active index to the nearest action that needs saving; for example, index
    /// 3 with only action 1 saving returns 1. An index past the end, -1, or no saving action yields
    /// the action count.
    /// </summary>
    public int GetSaveActiveActionIndex() {
      int index = ActiveActionIndex;
      if (index < _actions.Count) {
        for (int i = index; i >= 0; i--) {
          GraphBaseAction action = _actions[i];
          if (action.NeedSave) {
            return i;
          }
        }
      }

      return _actions.Count;
    }

    /// <summary>
    /// Ignores the active index and returns the last action that needs saving, or the action count
    /// when none does.
    /// </summary>
    public int GetSaveActiveActionIndexWithoutNeedTraceFromActiveIndex() {
      for (int i = _actions.Count - 1; i >= 0; i--) {
        GraphBaseAction action = _actions[i];
        if (action.NeedSave) {
          return i;
        }
      }

      return _actions.Count;
    }

    /// <summary>
    /// Builds one model per action in list order; actions that need no saving carry only their
    /// index. ComposeInformationData runs before InformationData is read.
    /// </summary>
    public List<StateActionSaveModel> Export() {
      List<StateActionSaveModel> data = new List<StateActionSaveModel>();
      int i = 0;
      foreach (var action in _actions) {
        StateActionSaveModel model = new StateActionSaveModel();
        model.ActionIndex = i;
        if (action.NeedSave) {
          model.HasEntered = action.Entered;
          model.HasFinished = action.Finished;
          action.ComposeInformationData();
          model.InformationData = action.InformationData;
        }

        data.Add(model);
        i++;
      }
      return data;
    }

    /// <summary>
    /// Models are matched by ActionIndex into the current action list, so the list order must match
    /// the one used at Export. The given index becomes the start point OnEnter uses.
    /// </summary>
    public void Import(List<StateActionSaveModel> data, int activeMissionIndex) {
      _activeActionIndex = activeMissionIndex;
      if (data != null) {
        foreach (var model in data) {
          GraphBaseAction action = _actions[model.ActionIndex];
          if (action.NeedSave) {
            action.Entered = model.HasEntered;
            action.Finished = model.HasFinished;
            action.InformationData = model.InformationData;
            action.DecomposeInformationData();
          }
        }
      }
    }

    /// <summary>
    /// Index 0 returns true at once without touching any action. Otherwise each action up to and
    /// including actionIndex gets RunAsDebug, and that one becomes active; for example, 2 runs
    /// actions 0, 1 and 2. The default -1 runs them all and returns false.
    /// </summary>
    public bool RunAsDebug(int actionIndex = -1) {
      if (actionIndex == 0) {
        return true;
      }

      int length = _actions.Count;
      for (int i = 0; i < length; i++) {
        GraphBaseAction action = _actions[i];
        action.RunAsDebug();
        if (i == actionIndex) {
          _activeActionIndex = i;
          ActiveAction = _actions[ActiveActionIndex];
          if (!ActiveAction.Finished) {
            ActiveAction.Active = true;
            _updateActions.Add(ActiveAction);
          }
          else {
            _finishedActions.Add(ActiveAction);
          }

          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// The type must derive from GraphBaseTransition; the new transition is bound to this state
    /// before it replaces the current one.
    /// </summary>
    public virtual GraphBaseTransition CreateTransition(Type type) {
      GraphBaseTransition transition = ScriptableObject.CreateInstance(type) as GraphBaseTransition;
      transition.Initialize(this);
      _transition = transition;
      return transition;
    }

    #region Node
    /// <summary>
    /// Unity calls this when the asset is loaded or created; an empty name gets the type name plus
    /// the current tick count.
    /// </summary>
    protected void OnEnable() {
      if (string.IsNullOrEmpty(_stateName)) {
        _stateName = GetType().Name + "_" + DateTime.Now.Ticks;
      }
      Init();
    }
    /// <summary>
    /// Re-links children after load: null decisions and actions are dropped, backwards for the
    /// decisions so indexes stay valid, and every remaining decision and action is pointed at this
    /// state. A default transition is made only when FSM is already set.
    /// </summary>
    protected virtual void Init() {
      name = GetType().Name;

      if (_transition == null && FSM != null) {
        CreateTransition(typeof(GraphBaseTransition));
      }

      if (_transition != null) {
        for (int i = Transition.decision.Count - 1; i >= 0; i--) {
          if (Transition.decision[i] == null) {
            Transition.decision.RemoveAt(i);
          }
        }

        foreach (var item in Transition.decision) {
          item.CurrentState = this;
        }
      }

      if (this != null) {
        _actions.RemoveAll(x => x == null);
        foreach (GraphBaseAction action in Actions) {
          if (action == null) {
            continue;
          }
          action.State = this;
        }
      }
    }

    public void VerifyConnections() {
      foreach (var connection in connections) {
        connection.VerifyConnection();
      }
    }

    /// <summary>
    /// Decisions land in this list when they connect to this state, and clearing one that still
    /// targets it removes it from this list, so the loop runs backwards; the final Clear drops
    /// anything left.
    /// </summary>
    public void ClearConnections() {
      for (int i = connections.Count - 1; i >= 0; i--) {
        connections[i].ClearConnections();
      }
      connections.Clear();
    }

    /// <summary>
    /// Swaps in new empty lists without notifying the decisions or actions.
    /// </summary>
    public void UnConnect() {
      connections = new List<GraphBaseDecision>();
      _actions    = new List<GraphBaseAction>();
    }

    public void ClearTransition() {
    }

    public void RemoveDecision(GraphBaseDecision decide) {
      if (decide == null) {
        return;
      }
    }

    public void ClearActions() {
    }

    /// <summary>
    /// Hashes the JSON of the serialized fields, so the value changes whenever any of them is
    /// edited.
    /// </summary>
    public override int GetHashCode() {
      return JsonUtility.ToJson(this).GetHashCode();
    }

    public virtual void OnCreateConnection(GraphBaseDecision from, GraphState to) {

    }

    public virtual void OnRemoveConnection(GraphBaseDecision port) {

    }

    /// <summary>
    /// The type must derive from GraphBaseDecision; a transition is created first when the state
    /// has none.
    /// </summary>
    public virtual void AddDecision(Type type, string portName = "") {
      if (_transition == null) {
        CreateTransition(typeof(GraphBaseTransition));
      }

      GraphBaseDecision decide = ScriptableObject.CreateInstance(type) as GraphBaseDecision; 
      decide.CurrentState = this;
      _transition.decision.Add(decide);
    }

    public virtual void CopyDecision(GraphBaseDecision original) {
      if (_transition == null) {
        CreateTransition(typeof(GraphBaseTransition));
      }

      GraphBaseDecision decide = ScriptableObject.Instantiate(original) as GraphBaseDecision;
      decide.CurrentState = this;
      _transition.decision.Add(decide);
    }

    public void AddAction(Type type, string actionName = "") {
      GraphBaseAction action = ScriptableObject.CreateInstance(type) as GraphBaseAction;

      action.State = this;
      _actions.Add(action);
    }

    public void CopyAction(GraphBaseAction original) {
      GraphBaseAction action = ScriptableObject.Instantiate(original) as GraphBaseAction;

      action.State = this;
      _actions.Add(action);
    }

    public void RemoveAction(GraphBaseAction action) {
      _actions.Remove(action);
    }

    public void RemoveAllAction() {
      for (int i = _actions.Count - 1; i >= 0; i--) {
        RemoveAction(_actions[i]);
      }
    }

    /// <summary>
    /// Bubbles the action up by adjacent swaps; for example, from index 3 it takes three swaps. The
    /// action must be in the list.
    /// </summary>
    public void MoveActionToTop(GraphBaseAction action) {
      int index;
      while ((index = _actions.IndexOf(action)) != 0) {
        _actions[index] = _actions[index - 1];
        _actions[index - 1] = action;
      }
    }

    public void MoveActionToBot(GraphBaseAction action) {
      int index;
      while ((index = _actions.IndexOf(action)) != _actions.Count - 1) {
        _actions[index] = _actions[index + 1];
        _actions[index + 1] = action;
      }
    }

    public void MoveActionUp(GraphBaseAction action) {
      int index = _actions.IndexOf(action);
      if (index != 0) {
        _actions[index] = _actions[index - 1];
        _actions[index - 1] = action;
      }
    }

    public void MoveActionDown(GraphBaseAction action) {
      int index = _actions.IndexOf(action);
      if (index != _actions.Count - 1) {
        _actions[index] = _actions[index + 1];
        _actions[index + 1] = action;
      }
    }
    #endregion
  }
}
