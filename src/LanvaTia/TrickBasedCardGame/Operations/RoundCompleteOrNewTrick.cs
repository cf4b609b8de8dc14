/*
 * Chooses what follows a trick. An empty hand for the leading player ends the round. Otherwise
 * trickNumber moves up, the game is saved when not simulating, and the new-trick state is
 * returned.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class RoundCompleteOrNewTrick : NextState
    {
        private CardGameState m_RoundComplete;

        private CardGameState m_NewTrick;

        public RoundCompleteOrNewTrick(CardGameState roundComplete, CardGameState newTrick)
        {
            this.m_RoundComplete = roundComplete;
            this.m_NewTrick = newTrick;
        }

        public override CardGameState GetNextState(CardGameManager manager)
        {
            // last trick (no cards left)
            if (manager.GetPlayerAtIndex(manager.leadingPlayerIndex).GetHand().NumberOfCards == 0) {
                return m_RoundComplete;
            }
            // Raised before the save so the stored trick number points to the trick about to be
            // played.
            manager.RoundData.trickNumber++;
            if (!manager.IsSimulation) {
                manager.Save();
            }
            return m_NewTrick;
        }
    }
}
