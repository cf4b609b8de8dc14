/*
 * Rank, Suit and id are fixed at construction; ToString returns the id.
 */
using LanvaTia.App.Core.Data;

namespace LanvaTia.CardEngine
{
    public class Card
    {
        private int m_Rank;
        private Suit m_Suit;
        private string m_UniqueId;

        public Card( int rank, Suit suit, string uniqueId )
        {
            m_Rank = rank;
            m_Suit = suit;
            m_UniqueId = uniqueId;
        }

        public int Rank
        {
            get { return m_Rank; }
        }

        public Suit Suit
        {
            get { return m_Suit; }
        }

        public string UniqueID
        {
            get { return m_UniqueId; }
        }

        public override string ToString()
        {
            return UniqueID;
        }

        /// <summary>
        /// True for ranks above 10 or rank 1, e.g. 11, 12, 13 and 1.
        /// </summary>
        public bool IsJQKA
        {
            get { return Rank > 10 || Rank == 1; }
        }

        /// <summary>
        /// Takes the id text before the first underscore and adds the suit symbol; an id with no
        /// underscore is used whole.
        /// </summary>
        public string Emoji
        {
            get { return UniqueID.Split( '_' )[0] + Suit.Emoji; }
        }
    }
}
