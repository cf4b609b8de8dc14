/*
 * Asks the active player for a card from the set the play logic allows. It registers as that
 * player's play delegate and waits for PlayCard, which hands the card to the play logic and
 * completes. An inactive player's turn completes at once, without a request.
 */
using System.Collections.Generic;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;

namespace LanvaTia.TrickBasedCardGame.Operations
{
    public class RequestPlayerCard : CardGameOperation, IPlayCardDelegate
    {
        private CardGameManager m_Manager;

        private AbstractPlayLogic m_CardLogic;

        public RequestPlayerCard(AbstractPlayLogic cardLogic)
        {
            this.m_CardLogic = cardLogic;
        }

        public override void Handle(CardGameManager manager)
        {
            this.m_Manager = manager;
            TrickPlayer player = manager.Players [manager.activePlayerIndex];
            if (player.Active)
            {
                List<Card> playableCards = this.m_CardLogic.DeterminePlayableCards (manager, player);
                player.OnCardPlaydDelegate = this;
                player.RequestCard (playableCards);
            }
            else
            {
                this.Complete ();
            }
        }

        public void PlayCard(TrickPlayer player, Card card)
        {
            // The delegate is cleared before the check, so a rejected play from a non-active
            // player does not complete the operation and cannot repeat.
            player.OnCardPlaydDelegate = null;

            if (player.GetIndex () != this.m_Manager.activePlayerIndex) {
                return;
            }

            m_CardLogic.CardPlayed (this.m_Manager, player, card);

            this.Complete ();
        }
    }
}
