/*
 * Fires once a particular game event reports that the player at index 0 holds any rank other than
 * 0, the complement of the first-rank decision. Initialize clears the latched flag and registers
 * with the injected event manager, so injection must come first.
 */
using LanvaTia.GameKit.QuestSystem.Graph.State;
using UnityEngine;
using Zenject;

using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.GameKit.QuestSystem.Graph.Decision
{
  [System.Serializable]
  [Framework.Graph.Visualize.Core.CreatePortMenu("Transition/Others Rank", "OTHERS RANK")]
  public class StatePlayerOthersRankDecision : GraphBaseDecision, IGameEventHandler
  {
    [Inject] private GameEventManager _eventManager;

    [System.NonSerialized] private bool _isDecided;

    public override void Initialize(GraphState currentState)
    {
      base.Initialize(currentState);
      _isDecided = false;
      _eventManager.AddListener(this);
    }

    public override bool Decide()
    {
      return _isDecided;
    }

    public void HandleEvent(int eventId, System.Object data)
    {
      if (eventId == 1991799220)
      {
        CardGameManager cardGameModel = (CardGameManager)data;

        TrickPlayer player = cardGameModel.GetPlayerAtIndex(0);
        int rank = cardGameModel.PlayerRank(player);
        // Any rank other than 0 fires, for example 1 or 3; once set, the flag stays true until
        // Initialize runs again.
        if (rank != 0)
        {
          _isDecided = true;
        }
      }
    }
  }
}
