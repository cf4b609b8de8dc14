/*
 * Holds a state's ordered decisions: Initialize binds each to the state, InvokeInject injects each
 * with Zenject, and UpdateTransition asks the machine to switch when one fires.
 */
using System;
using System.Collections.Generic;
using Framework.Graph.Visualize.Core;
using TinyJSON;
using UnityEngine;
using LanvaTia.GameKit.QuestSystem.Graph.Action;
using LanvaTia.GameKit.QuestSystem.Graph.Decision;
using LanvaTia.GameKit.QuestSystem.Graph.State;
using Zenject;

namespace LanvaTia.GameKit.QuestSystem.Graph.Transition {
  [Serializable]
  public class GraphBaseTransition : ScriptableObject, IGraphInjectable {
    [Include, SerializeField] public List<GraphBaseDecision> decision = new List<GraphBaseDecision>();

    [NonSerialized] protected GraphState _currentState;

    public GraphState CurrentState {
      get { return _currentState; }
    }

    public void Initialize(GraphState state) {
      if (state == null) {
        return;
      }

      _currentState = state;
      foreach (GraphBaseDecision item in decision) {
        item.Initialize(_currentState);
      }
    }

    /// <summary>
    /// Only the first decision that returns true is acted on, so list order sets priority. Its
    /// target is resolved by name when unset, as for a restored decision with only NextStateName,
    /// and the loop stops even if no state is found.
    /// </summary>
    public virtual void UpdateTransition(GraphFSM fsm) {
      foreach (GraphBaseDecision item in decision) {
        if (item.Decide()) {
          if (item.NextState == null) {
            item.NextState = fsm.GetState(item.NextStateName);
          }

          if (item.NextState != null) {
            fsm.Transition(item.NextState);
          }
          break;
        }
      }
    }

    public void InvokeInject (DiContainer container) {
      foreach (GraphBaseDecision item in decision) {
        container.Inject(item);
        var gc = item as IGraphInjectable;
        if (gc != null) {
          gc.InvokeInject(container);
        }
      }
    }
  }
}
