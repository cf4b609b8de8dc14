/*
 * Pairs a player index with a list of card id strings.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class CardDealerTemplate
    {
        public int playerIndex;
        public List<string> cardIds;
    }
}
