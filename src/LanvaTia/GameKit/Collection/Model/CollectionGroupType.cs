/*
 * Two collection groups, Story and Crafted; Story is zero, the default.
 */
namespace LanvaTia.GameKit.Collection.Model
{
    public enum CollectionGroupType
    {
        Story,
        Crafted,
    }
}
