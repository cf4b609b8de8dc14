/*
 * Passes the bidding turn: asks the play logic for the player after the current active one, stores
 * that player's index as activePlayerIndex and completes.
 */
using System.Collections.Generic;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class SwitchActiveBidder : CardGameOperation
    {
        private AbstractPlayLogic m_PlayLogic;

        public SwitchActiveBidder(AbstractPlayLogic playLogic)
        {
            this.m_PlayLogic = playLogic;
        }

        public override void Handle(CardGameManager manager)
        {
            List<TrickPlayer> players = manager.Players;
            int currentIndex = manager.activePlayerIndex;

            manager.activePlayerIndex = this.m_PlayLogic.GetNextPlayer (manager, players [currentIndex]).GetIndex ();

            this.Complete ();
        }
    }
}
