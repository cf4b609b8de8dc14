/*
 * Defines dealing cards into the players' hands and returning all cards to the deck.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public abstract class AbstractDealer
    {
        public abstract void FillPlayersHands(CardGameManager manager);
        public abstract void ReturnAllCardsToDeck(CardGameManager manager);
    }
}
