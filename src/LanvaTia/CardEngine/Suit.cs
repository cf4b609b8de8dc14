/*
 * Names a suit; the name keys the suits config and selects the symbol shown in a card's emoji
 * text.
 */
using LanvaTia.App.Core.Data;

namespace LanvaTia.CardEngine
{
    [System.Serializable]
    public class Suit
    {
        [ManifestId]
        public string name;

        public Suit()
        {

        }

        public Suit( string suitName )
        {
            name = suitName;
        }

        /// <summary>
        /// An exact, case-sensitive match on one of the four suit names gives a symbol string. Any
        /// other name, including null, gives a hyphen, so Card.Emoji for an unrecognised suit ends
        /// in a hyphen.
        /// </summary>
        public string Emoji
        {
            get
            {
                switch ( name )
                {
                    case "hearts":
                        {
                            return "♥\uFE0F\uFE0F";
                        }
                    case "diamonds":
                        {
                            return "♦\uFE0F";
                        }
                    case "clubs":
                        {
                            return "♣\uFE0F";
                        }
                    case "spades":
                        {
                            return "♠\uFE0F";
                        }
                    default:
                        {
                            return "-";
                        }
                }
            }
        }
    }
}
