/*
 * Defines trick-play rules: who leads the first trick, which cards a player may play, who leads
 * after a completed trick, whose turn comes next, and a hook called when a card is played.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;

namespace LanvaTia.TrickBasedCardGame
{
    public abstract class AbstractPlayLogic
    {
        public abstract int DetermineStartingPlayerForFirstTrick(CardGameManager manager);
        public abstract List<Card> DeterminePlayableCards(CardGameManager manager, TrickPlayer trickPlayer);
        public abstract void SetLeadingPlayer(CardGameManager manager, TrickCompleteInformation trickCompleteInfo);
        public abstract TrickPlayer GetNextPlayer(CardGameManager manager, TrickPlayer player);
        public abstract void CardPlayed(CardGameManager manager, TrickPlayer player, Card card);

        /// <summary>
        /// Marks a card, by unique id, as always playable, overriding the normal playable-card
        /// rules until the custom playabilities are cleared.
        /// </summary>
        public abstract void SetCustomPlayabilityOfCard(string uniqueId, bool alwaysPlayable);
        public abstract void ClearCustomPlayabilities();
    }
}
