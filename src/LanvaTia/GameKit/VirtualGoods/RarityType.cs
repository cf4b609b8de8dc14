/*
 * Wraps a rarity name and compares rarities by that string.
 */
using System;

namespace LanvaTia.GameKit.VirtualGoods
{
    [Serializable]
    public class RarityType
    {
        public string Rarity;

        public RarityType()
        {
        }

        /// <summary>
        /// Uses string Equals, which is ordinal and case-sensitive; both operands and a's Rarity
        /// must be non-null.
        /// </summary>
        public static Boolean operator ==(RarityType a, RarityType b)
        {
            return a.Rarity.Equals(b.Rarity);
        }

        public static Boolean operator !=(RarityType a, RarityType b)
        {
            return !a.Rarity.Equals(b.Rarity);
        }

        /// <summary>
        /// Lets a rarity be compared with a name directly; r == "Rare" is true only for exactly
        /// that spelling.
        /// </summary>
        public static Boolean operator ==(RarityType a, string typeName)
        {
            return a.Rarity.Equals(typeName);
        }

        public static Boolean operator !=(RarityType a, string typeName)
        {
            return !a.Rarity.Equals(typeName);
        }
    }
}
