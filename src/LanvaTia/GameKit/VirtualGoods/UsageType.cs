/*
 * Serializable item usage kinds: consumable, non-consumable or limited.
 */
using System;

namespace LanvaTia.GameKit.VirtualGoods
{
    [Serializable]
    public enum UsageType
    {
        Consumable,
        NonConsumable,
        Limited
    }
}
