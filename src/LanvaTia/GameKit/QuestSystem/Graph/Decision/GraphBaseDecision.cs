/*
 * Base for a transition condition: subclasses answer Decide, and the owning transition then moves
 * the machine to NextState, or to the state looked up by NextStateName when NextState is unset.
 * Initialize binds the decision to the state it belongs to and copies the target's name. Connect
 * and Disconnect keep a single outgoing link and mirror it in the target state's connections list,
 * notifying both states.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using TinyJSON;
using Zenject;
using Framework.Graph.Visualize.Core;
using LanvaTia.GameKit.QuestSystem.Graph.State;

namespace LanvaTia.GameKit.QuestSystem.Graph.Decision {
  [Serializable]
  public abstract class GraphBaseDecision : ScriptableObject {
    [SerializeField] protected GraphState _nextState;
    /// <summary>
    /// Kept out of Unity serialization but included by TinyJSON, so a restored decision can still
    /// resolve its target by name through the machine.
    /// </summary>
    [NonSerialized, Include] protected string _nextStateName;

    [SerializeField] GraphState _connection;
    [SerializeField] bool _dynamic;

    public GraphState lastConnection;

    public abstract bool Decide();

    public GraphState NextState {
      get { return _nextState; }
      set { 
        _nextState = value; 
        _nextStateName = _nextState.StateName;
      }
    }

    public string NextStateName {
      get { return _nextStateName; }
      set { _nextStateName = value; }
    }

    public GraphState CurrentState { get; set; }

    /// <summary>
    /// A null state leaves the decision unbound; otherwise the target name is refreshed from the
    /// serialized target when one is set.
    /// </summary>
    public virtual void Initialize(GraphState currentState) {
      if (currentState == null) {
        return;
      }

      CurrentState = currentState;
      if (_nextState == null) {
        return;
      }

      _nextStateName = _nextState.StateName;
    }

    public GraphState Connection {
      get { return _connection; }
    }
    public bool IsConnected {
      get { return _connection != null; }
    }

    public bool IsDynamic {
      get { return _dynamic; }
    }

    public bool IsStatic {
      get { return !_dynamic; }
    }

    public void VerifyConnection() {
      if (_connection != null) {
        return;
      }
      _connection = null;
    }

    /// <summary>
    /// Rejects null, the own state and the current target; connecting to a different state replaces
    /// the single link and target, and appends this decision to that state's connections.
    /// </summary>
    public void Connect(GraphState state) {
      if (state == null) {
        Debug.LogWarning("Cant connect to null State");
        return;
      }

      if (state == CurrentState) {
        Debug.LogWarning("Cant connect to itself");
        return;
      }

      if (IsConnectedTo(state)) {
        Debug.LogWarning("Port already connectd");
        return;
      }
      _connection = state;
      _nextState = state;

      if (state.connections == null) {
        state.connections = new List<GraphBaseDecision>();
      }
      state.connections.Add(this);

      if (CurrentState != null) {
        CurrentState.OnCreateConnection(this, state);
      }
      state.OnCreateConnection(this, state);
    }

    public void Disconnect(GraphState state) {
      if (_connection == state) {
        _connection = null;
        _nextState = null;
      }

      for (int i = 0; i < state.connections.Count; i++) {
        if (state.connections[i] == this) {
          state.connections.RemoveAt(i);
        }
      }

      if (CurrentState != null) {
        CurrentState.OnRemoveConnection(this);
      }
      state.OnRemoveConnection(this);
    }

    public void ClearConnections() {
      if (_connection == null) {
        return;
      }
      Disconnect(_connection);
    }

    public void Redirect(List<GraphState> oldNodes, List<GraphState> newNodes) {

    }

    public bool IsConnectedTo(GraphState state) {
      return _connection == state;
    }
  }
}
