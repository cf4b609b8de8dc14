/*
 * Receives a card being played, along with the trick player who plays it.
 */
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public interface IPlayCardDelegate
    {
        void PlayCard(TrickPlayer player, Card card);
    }
}
