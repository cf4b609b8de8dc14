/*
 * Gives the state that follows. The base returns the state passed to the constructor, or null when
 * none was given, and subclasses override GetNextState to choose from the manager.
 */
namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class NextState
    {
        private CardGameState m_DefaulNextState;

        public NextState()
        {
        }

        public NextState(CardGameState state)
        {
            this.m_DefaulNextState = state;
        }

        public virtual CardGameState GetNextState(CardGameManager manager)
        {
            return this.m_DefaulNextState;
        }
    }
}
