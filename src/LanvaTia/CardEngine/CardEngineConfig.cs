/*
 * Named lookups for building decks: DeckConfig entries, card sets listing card type ids, card
 * types and suits, matching the inputs BuildDeck takes.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class CardEngineConfig
    {
        public Dictionary<string, DeckConfig> decks = new Dictionary<string, DeckConfig>();
        public Dictionary<string, List<string>> cardSets = new Dictionary<string, List<string>>();
        public Dictionary<string, CardData> cardTypes = new Dictionary<string, CardData>();
        public Dictionary<string, Suit> suits = new Dictionary<string, Suit>();
    }
}
