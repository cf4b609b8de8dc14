/*
 * Four outcomes that in-app purchase setup can report; Success is zero, the enum default.
 */
namespace LanvaTia.App.InAppPurchaser.Events
{
    public enum InitPurchaseResult
    {
        Success,
        PurchasingUnavailable,
        NoProductsAvailable,
        AppNotKnown
    }
}
