/*
 * Cards on the table in play order, each mapped to the player who put it there. A card may be
 * added only once until Clear, because the map's Add throws on a duplicate key.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class Pile
    {
        public CardCollectionDelegate onPileContentsChanged;

        private CardCollection m_Cards = new CardCollection();
        private Dictionary<Card, CardPlayer> m_CardPlayers = new Dictionary<Card, CardPlayer>();

        public Pile()
        {
        }

        public int NumberOfCards
        {
            get { return m_Cards.NumberOfCards; }
        }

        public void AddCard( Card card, CardPlayer player )
        {
            m_Cards.AddCard( card );
            m_CardPlayers.Add( card, player );

            if ( onPileContentsChanged != null )
            {
                onPileContentsChanged();
            }
        }

        public List<Card> GetCards()
        {
            return m_Cards.GetCards();
        }

        /// <summary>
        /// Throws KeyNotFoundException for a card that is not in the pile.
        /// </summary>
        public CardPlayer GetPlayerForCard( Card card )
        {
            return m_CardPlayers[card];
        }

        public void Clear()
        {
            m_Cards.Clear();
            m_CardPlayers.Clear();

            if ( onPileContentsChanged != null )
            {
                onPileContentsChanged();
            }
        }

        /// <summary>
        /// Rebuilds a pile in another game. Each card is taken out of the destination game's deck
        /// and credited to the destination player whose trick index matches the source player.
        /// Every index found in the source game must therefore also exist in the destination game's
        /// Players.
        /// </summary>
        public static void CopyPile( Pile sourcePile, Pile destinationPile, LanvaTia.TrickBasedCardGame.CardGameManager sourceGame,
            LanvaTia.TrickBasedCardGame.CardGameManager destinationGame )
        {
            foreach ( Card card in sourcePile.GetCards() )
            {
                CardPlayer sourceCardPlayer = sourcePile.GetPlayerForCard( card );
                destinationGame.Table.Deck.RemoveCard( card );
                destinationPile.AddCard( card, destinationGame.Players[sourceGame.GetTrickPlayerForCardPlayer( sourceCardPlayer ).GetIndex()].cardPlayer );
            }
        }
    }
}
