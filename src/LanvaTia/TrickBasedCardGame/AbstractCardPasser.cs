/*
 * Defines card-passing rules: how many cards are passed, who receives a given player's passed
 * cards, and the current passing style.
 */
namespace LanvaTia.TrickBasedCardGame
{
    public abstract class AbstractCardPasser
    {
        public abstract int GetNumberOfCardsToPass();
        public abstract TrickPlayer GetPlayerReceivingPassedCardsFromPlayer(CardGameManager manager, TrickPlayer trickPlayer);
        public abstract CardPassingConfig.CardPassingStyle GetCurrentPassingStyle(CardGameManager manager);
    }
}
