/*
 * Decides whether a trick is done. It counts the active players and returns the trick-complete
 * state once the play area holds at least that many cards, otherwise the more-cards state.
 * Example: with 4 players and one inactive, the third card completes the trick.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class TrickCompleteOrMoreCards : NextState
    {
        private CardGameState m_TrickComplete;

        private CardGameState m_MoreCards;

        public TrickCompleteOrMoreCards(CardGameState trickComplete, CardGameState moreCards)
        {
            this.m_TrickComplete = trickComplete;
            this.m_MoreCards = moreCards;
        }

        public override CardGameState GetNextState(CardGameManager manager)
        {
            int numberPlayersToPlay = manager.Players.Count;
            for (int i = 0; i < manager.Players.Count; ++i) {
                TrickPlayer player = manager.Players [i];
                if (!player.Active) {
                    numberPlayersToPlay--;
                }
            }
            if (manager.Table.PlayArea.NumberOfCards >= numberPlayersToPlay) {
                return m_TrickComplete;
            } else {
                return m_MoreCards;
            }
        }
    }
}
