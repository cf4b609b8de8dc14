/*
 * Contract for a quest graph action node, which gets its GraphState through Initialize and offers
 * hooks for enter, update, exit and reset.
 */
using System;
using System.Security.Policy;
using LanvaTia.GameKit.QuestSystem.Graph.State;

namespace LanvaTia.GameKit.QuestSystem.Graph.Action
{
    //Interface of a graph action node
    public interface IGraphAction
    {
        void Initialize(GraphState state);

        void OnEnter();

        void OnUpdate();

        void OnExit();

        void Reset();
    }
}
