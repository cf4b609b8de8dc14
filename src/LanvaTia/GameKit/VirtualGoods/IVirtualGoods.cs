/*
 * A read-only description of a game item: its ID, rarity, usage kind, item type and metadata.
 */
namespace LanvaTia.GameKit.VirtualGoods
{
    public interface IVirtualGoods
    {
        string ItemId { get; }

        RarityType Rarity { get; }

        UsageType UsageType { get; }

        GameItemType ItemType { get; }

        GameItemMeta Meta { get; }
    }
}
