/*
 * Fires once a particular game event reports that the player at index 0 holds rank 0. The flag
 * latches: only Initialize clears it, and Initialize also registers the decision with the injected
 * event manager, so injection must happen before the owning state initializes.
 */
using LanvaTia.GameKit.QuestSystem.Graph.State;
using UnityEngine;
using Zenject;

using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.GameKit.QuestSystem.Graph.Decision
{
  [System.Serializable]
  [Framework.Graph.Visualize.Core.CreatePortMenu("Transition/First Rank", "FIRST RANK")]
  public class StatePlayerFirstRankDecision : GraphBaseDecision, IGameEventHandler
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
        // The event data must be a CardGameManager; any other type makes the cast throw.
        CardGameManager cardGameModel = (CardGameManager)data;

        TrickPlayer player = cardGameModel.GetPlayerAtIndex(0);
        int rank = cardGameModel.PlayerRank(player);
        if (rank == 0)
        {
          _isDecided = true;
        }
      }
    }
  }
}
