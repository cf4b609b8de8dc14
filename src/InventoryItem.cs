/*
 * Holds one serializable inventory entry built from game item data. Two factory methods fill the
 * same descriptive fields, either copied from a GameItem or passed in as separate arguments.
 * Neither factory sets Quantity, so every new entry starts with the float default of zero until a
 * caller assigns it.
 */
using System;
using LanvaTia.GameKit.VirtualGoods;

/// <summary>
/// Inventory item.
/// </summary>
[Serializable]
public class InventoryItem 
{
    public string           ItemId;
    public RarityType       Rarity;
    public UsageType        UsageType;
    public GameItemType     ItemType;
    public GameItemMeta     Meta;
    public float            Quantity;
    public float            LimitQuantity;

    public static InventoryItem CreateWithDataFrom(GameItem item)
    {
        InventoryItem retVal = new InventoryItem();

        retVal.ItemId           = item.ItemId;
        retVal.Rarity           = item.Rarity;
        retVal.UsageType        = item.UsageType;
        retVal.ItemType         = item.ItemType;
        retVal.Meta             = item.Meta;
        retVal.LimitQuantity    = item.LimitQuantity;

        return retVal;
    }

    /// <summary>
    /// Sets the same six fields as CreateWithDataFrom, so entries from either factory look the same
    /// apart from their source values.
    /// </summary>
    public static InventoryItem Create (
        string itemId, RarityType rarity, UsageType usage, GameItemType type, GameItemMeta meta, float limitQuantity)
    {
        InventoryItem retVal = new InventoryItem();

        retVal.ItemId           = itemId;
        retVal.Rarity           = rarity;
        retVal.UsageType        = usage;
        retVal.ItemType         = type;
        retVal.Meta             = meta;
        retVal.LimitQuantity    = limitQuantity;

        return retVal;
    }
}
