/*
 * Cards held by one player. onHandContentsChanged is raised after AddCard and RemoveCard, but not
 * after Clear.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class Hand
    {
        public CardCollectionDelegate onHandContentsChanged;

        private int m_HandLimit;
        private CardCollection m_Cards = new CardCollection();

        public Hand()
        {
        }

        public int NumberOfCards
        {
            get { return m_Cards.NumberOfCards; }
        }

        /// <summary>
        /// A limit of zero means no cap. Otherwise there is room while the count is below the
        /// limit: with a limit of 13, holding 12 cards gives true and holding 13 gives false.
        /// </summary>
        public bool HasRoom()
        {
            if ( m_HandLimit == 0 )
            {
                return true;
            }

            return m_Cards.NumberOfCards < m_HandLimit;
        }

        public Card GetCardAtIndex( int index )
        {
            return m_Cards.GetCardAtIndex( index );
        }

        public List<Card> GetCards()
        {
            return m_Cards.GetCards();
        }

        public void RemoveCard( Card card )
        {
            m_Cards.RemoveCard( card );

            if ( onHandContentsChanged != null )
            {
                onHandContentsChanged();
            }
        }

        public void AddCard( Card card )
        {
            m_Cards.AddCard( card );

            if ( onHandContentsChanged != null )
            {
                onHandContentsChanged();
            }
        }

        public void Clear()
        {
            m_Cards.Clear();
        }

        /// <summary>
        /// Gives the destination the same cards as the source and takes each card out of the deck,
        /// leaving the source hand unchanged; the deck and hand callbacks fire once per card.
        /// </summary>
        public static void CopyHand( Hand sourceHand, Hand destinationHand, Deck deckToDrawFrom )
        {
            foreach ( Card card in sourceHand.GetCards() )
            {
                deckToDrawFrom.RemoveCard( card );
                destinationHand.AddCard( card );
            }
        }
    }
}
