/*
 * Receives the state a card game should move to next.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public interface ICardGameStateDelegate 
    {
        void NextState(CardGameState nextState);
    }
}
