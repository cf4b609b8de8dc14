/*
 * Six kinds of collection message, from progression updates to a new collection becoming
 * available.
 */
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.Collection.Model
{
    public enum MessageEventType
    {
        Progression,
        ItemFill,
        AutoFill,
        Completed,
        Switching,
        NewCollectionAvailable
    }
}
