/*
 * Holds one deck, the players and a shared play area. Each part is null until its Setup method
 * runs, so Deck, GetPlayerAtIndex and PlayCard need those calls first.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class CardTable
    {
        private Deck m_Deck;
        private List<CardPlayer> m_Players;
        private Pile m_PlayArea;

        public CardTable()
        {
        }

        public Deck Deck
        {
            get { return m_Deck; }
        }

        public Pile PlayArea
        {
            get { return m_PlayArea; }
        }

        public void SetupDeck( Deck deck )
        {
            m_Deck = deck;
        }

        /// <summary>
        /// Replaces any earlier players with fresh ones holding empty hands.
        /// </summary>
        public void SetupPlayers( int numberOfPlayers )
        {
            m_Players = new List<CardPlayer>();

            for ( int i = 0; i < numberOfPlayers; i++ )
            {
                m_Players.Add( new CardPlayer() );
            }
        }

        public void SetupPlayArea()
        {
            m_PlayArea = new Pile();
        }

        public CardPlayer GetPlayerAtIndex( int index )
        {
            return m_Players[index];
        }

        /// <summary>
        /// Records which player played the card in the play area; it does not take the card out of
        /// that player's hand.
        /// </summary>
        public void PlayCard( Card card, CardPlayer player )
        {
            m_PlayArea.AddCard( card, player );
        }
    }
}
