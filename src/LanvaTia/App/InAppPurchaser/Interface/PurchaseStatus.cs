/*
 * Tells whether a purchased product came from a new purchase or a restore.
 */
namespace LanvaTia.App.InAppPurchaser.Interface
{
    public enum PurchaseStatus
    {
        Purchasing,
        Restoring
    }
}
