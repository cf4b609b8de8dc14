/*
 * Store failure reasons; None is the zero default, and the only other member is NEC.
 */
namespace LanvaTia.GameKit.Store
{
    public enum StoreFailedReason
    {
        None,
        NEC
    }
}
