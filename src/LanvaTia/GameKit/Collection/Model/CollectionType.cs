/*
 * Three collection states: Locked, Active and Completed; Locked is zero, the default.
 */
namespace LanvaTia.GameKit.Collection.Model
{
    public enum CollectionType
    {
        Locked,
        Active,
        Completed
    }
}
