/*
 * Base class for prefab parts that style themselves from a card. Subclasses implement ApplyAsset
 * and look up assets by the key that GetMapSearchPattern derives.
 */
using UnityEngine;
using LanvaTia.CardEngine;

namespace LanvaTia.CardRendering
{
    public abstract class AbstractAssetAnchor : MonoBehaviour
    {
        [SerializeField]
        protected AssetMapType m_MapType;

        public abstract void ApplyAsset( Card card, CardThemeSO theme );

        /// <summary>
        /// The key depends on m_MapType: the rank as digits (12 gives "12"), the suit name, or the
        /// unique id. A null card, or a map type outside these three, gives an empty string.
        /// </summary>
        protected string GetMapSearchPattern( Card card )
        {
            string mapSearchPattern = string.Empty;

            if ( card != null )
            {
                switch ( m_MapType )
                {
                    case AssetMapType.CardRank:
                        {
                            mapSearchPattern = card.Rank.ToString();
                            break;
                        }

                    case AssetMapType.CardSuit:
                        {
                            mapSearchPattern = card.Suit.name;
                            break;
                        }

                    case AssetMapType.CardID:
                        {
                            mapSearchPattern = card.UniqueID;
                            break;
                        }
                }
            }

            return mapSearchPattern;
        }
    }
}
