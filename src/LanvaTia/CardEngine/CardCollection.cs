/*
 * Ordered list of cards that Deck, Hand and Pile wrap. It does no checks, so a bad index throws
 * from List and duplicates are allowed. GetCards hands out the live list, so changes made through
 * it skip the wrappers' change callbacks.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class CardCollection
    {
        private List<Card> m_Cards = new List<Card>();

        public CardCollection()
        {
        }

        public int NumberOfCards
        {
            get { return m_Cards.Count; }
        }

        public List<Card> GetCards()
        {
            return m_Cards;
        }

        public void Clear()
        {
            m_Cards.Clear();
        }

        public void AddCard( Card card )
        {
            m_Cards.Add( card );
        }

        public void AddCardList( List<Card> cards )
        {
            m_Cards.AddRange( cards );
        }

        /// <summary>
        /// Matches by reference, since Card defines no equality; returns false when the card is
        /// absent.
        /// </summary>
        public bool RemoveCard( Card card )
        {
            if ( m_Cards.Contains( card ) )
            {
                m_Cards.Remove( card );
                return true;
            }
            else
            {
                return false;
            }
        }

        public Card GetCardAtIndex( int index )
        {
            return m_Cards[index];
        }

        public void RemoveCardAtIndex( int index )
        {
            m_Cards.RemoveAt( index );
        }

        /// <summary>
        /// Both indexes must be in range; swapping an index with itself leaves the list unchanged.
        /// </summary>
        public void SwapCards( int firstIndex, int secondIndex )
        {
            Card temp = m_Cards[firstIndex];
            m_Cards[firstIndex] = m_Cards[secondIndex];
            m_Cards[secondIndex] = temp;
        }

        /// <summary>
        /// Removes every held card matching one of the given cards by rank and suit.
        /// </summary>
        public void RemoveCardList( List<Card> cards )
        {
            // Matches are gathered first and removed afterwards, so the list isn't changed while
            // it is being indexed. Suit is compared by reference, so a match needs the same Suit
            // object, which cards built from one suit dictionary share. A held card matching two
            // entries is listed twice, and the second Remove finds nothing unless that object is
            // held twice.
            List<Card> cardsToRemove = new List<Card>();

            for ( int j = 0; j < m_Cards.Count; j++ )
            {
                for ( int k = 0; k < cards.Count; k++ )
                {
                    if ( m_Cards[j].Rank == cards[k].Rank && m_Cards[j].Suit == cards[k].Suit )
                    {
                        cardsToRemove.Add( m_Cards[j] );
                    }
                }
            }

            foreach ( Card card in cardsToRemove )
            {
                m_Cards.Remove( card );
            }
        }
    }
}
