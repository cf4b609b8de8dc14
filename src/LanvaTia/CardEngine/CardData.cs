/*
 * Card type entry from configuration: a rank, plus a suit name that DeckBuilder resolves through
 * the suits dictionary.
 */
using LanvaTia.App.Core.Data;

namespace LanvaTia.CardEngine
{
    public class CardData
    {
        [ManifestId]
        public int rank;

        [ManifestId]
        public string suit;

        public CardData()
        {

        }

        public CardData( int aRank, string aSuit )
        {
            rank = aRank;
            suit = aSuit;
        }
    }
}
