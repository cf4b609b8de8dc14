/*
 * Lists card set names, keys of cardSets, that BuildDeck combines.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class DeckConfig
    {
        public List<string> includedSets;
    }
}
