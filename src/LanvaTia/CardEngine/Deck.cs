/*
 * Ordered stack of cards whose last list element is the top, and drawing and peeking both work on
 * that end. Methods that add or remove cards raise onDeckContentsChanged after the change. Clear,
 * Shuffle and MoveCardToTopOfDeck change the contents without raising it. Cards are held by
 * reference, not copied.
 */
using System.Collections.Generic;

using LanvaTia.App.Core;

namespace LanvaTia.CardEngine
{
    public class Deck
    {
        public CardCollectionDelegate onDeckContentsChanged;

        private CardCollection m_Cards = new CardCollection();

        public Deck()
        {
        }

        /// <summary>
        /// Walks from the last slot down to slot 1, swapping each slot with an index drawn from
        /// RNG.Range. With 3 cards, slot 2 is swapped and then slot 1. A deck of zero or one card
        /// is left unchanged.
        /// </summary>
        public void Shuffle()
        {
            int numberOfCards = m_Cards.NumberOfCards;

            while ( numberOfCards > 1 )
            {
                numberOfCards--;

                int randomCardIndex = RNG.Range( 0, numberOfCards + 1 );
                m_Cards.SwapCards( randomCardIndex, numberOfCards );
            }
        }

        public List<Card> GetCards()
        {
            return m_Cards.GetCards();
        }

        public void Clear()
        {
            m_Cards.Clear();
        }

        /// <summary>
        /// Looks the card up by id without removing it; returns the first match, or null.
        /// </summary>
        public Card GetCard( string uniqueId )
        {
            for ( int i = 0; i < m_Cards.GetCards().Count; i++ )
            {
                if ( m_Cards.GetCardAtIndex( i ).UniqueID == uniqueId )
                {
                    return m_Cards.GetCardAtIndex( i );
                }
            }
            return null;
        }



        public bool isEmpty
        {
            get { return m_Cards.NumberOfCards == 0; }
        }

        /// <summary>
        /// Peeks at the top (last) card, or returns null when the deck is empty.
        /// </summary>
        public Card GetTopCard()
        {
            if ( m_Cards.NumberOfCards <= 0 )
            {
                return null;
            }

            Card result = m_Cards.GetCardAtIndex( m_Cards.NumberOfCards - 1 );
            return result;
        }

        public Card DrawTopCard()
        {
            if ( m_Cards.NumberOfCards <= 0 )
            {
                return null;
            }

            Card result = m_Cards.GetCardAtIndex( m_Cards.NumberOfCards - 1 );
            m_Cards.RemoveCardAtIndex( m_Cards.NumberOfCards - 1 );

            if ( onDeckContentsChanged != null )
            {
                onDeckContentsChanged();
            }

            return result;
        }

        /// <summary>
        /// Removes the first card with the given id and returns null when the deck is empty or no
        /// id matches. The loop breaks right after the removal, so the list is not enumerated after
        /// it changes.
        /// </summary>
        public Card DrawCard( string uniqueId )
        {
            if ( m_Cards.NumberOfCards <= 0 )
            {
                return null;
            }
            Card result = null;
            foreach (Card card in m_Cards.GetCards())
            {
                if (card.UniqueID.Equals(uniqueId))
                {
                    result = card;
                    m_Cards.RemoveCard(result);
                    break;
                }
            }

            if (onDeckContentsChanged != null)
            {
                onDeckContentsChanged();
            }

            return result;
        }

        /// <summary>
        /// Moving the card means removing it and appending it to the end, which is the top; an
        /// unknown id does nothing.
        /// </summary>
        public void MoveCardToTopOfDeck( string uniqueId )
        {
            for ( int i = 0; i < m_Cards.NumberOfCards; i++ )
            {
                Card card = m_Cards.GetCardAtIndex( i );

                if ( card.UniqueID == uniqueId )
                {
                    m_Cards.RemoveCard( card );
                    m_Cards.AddCard( card );
                    break;
                }
            }
        }

        public void AddCardList( List<Card> cards )
        {
            m_Cards.AddCardList( cards );

            if ( onDeckContentsChanged != null )
            {
                onDeckContentsChanged();
            }
        }

        public void RemoveCardList( List<Card> cards )
        {
            m_Cards.RemoveCardList( cards );

            if ( onDeckContentsChanged != null )
            {
                onDeckContentsChanged();
            }
        }

        public void RemoveCard( Card card )
        {
            m_Cards.RemoveCard( card );

            if ( onDeckContentsChanged != null )
            {
                onDeckContentsChanged();
            }
        }

        /// <summary>
        /// Rebuilds this deck from every card another game holds, in this order: its deck, each
        /// player's hand and won tricks, then its play area. The same Card objects are added, and
        /// each AddCardList call raises the change callback.
        /// </summary>
        public void ReplaceCardsWithCardsFromCardGame( LanvaTia.TrickBasedCardGame.CardGameManager otherCardGame )
        {
            Clear();

            AddCardList( otherCardGame.Table.Deck.GetCards() );

            for ( int i = 0; i < otherCardGame.Players.Count; i++ )
            {
                AddCardList( otherCardGame.Players[i].GetHand().GetCards() );
                AddCardList( otherCardGame.Players[i].GetWonTricksPile().GetCards() );
            }

            AddCardList( otherCardGame.Table.PlayArea.GetCards() );
        }
    }
}
