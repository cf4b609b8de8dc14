/*
 * Names the three card keys an asset map can use: rank, suit or card ID.
 */
using UnityEngine;

namespace LanvaTia.CardRendering
{
    public enum AssetMapType
    {
        CardRank,
        CardSuit,
        CardID
    }
}
