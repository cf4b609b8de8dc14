/*
 * Turns configuration into a deck: the card names in each included set are resolved to a rank and
 * a Suit, and each name becomes that card's id. Sets are added in the order listed. A missing set,
 * card name or suit key throws KeyNotFoundException. A name that appears in two sets yields two
 * separate cards sharing one id.
 */
using System.Collections.Generic;

namespace LanvaTia.CardEngine
{
    public class DeckBuilder
    {
        public DeckBuilder()
        {

        }

        public static Deck BuildDeck( Dictionary<string, Suit> suitConfig, Dictionary<string, CardData> cardTypesConfig,
            Dictionary<string, List<string>> cardSetsConfig, DeckConfig deckConfig )
        {
            Deck result = new Deck();
            List<Card> deckCards;
            Card card;

            foreach ( string s in deckConfig.includedSets )
            {
                deckCards = new List<Card>();
                foreach ( string card_name in cardSetsConfig[s] )
                {       
                     card = new Card( cardTypesConfig[card_name].rank, suitConfig[cardTypesConfig[card_name].suit], card_name );
                    deckCards.Add( card );
                }
                result.AddCardList( deckCards );
            }

            return result;
        }
    }
}
