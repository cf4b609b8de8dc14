/*
 * Signature for reporting how purchase setup ended, as one InitPurchaseResult value.
 */
namespace LanvaTia.App.InAppPurchaser.Events
{
    public delegate void PurchaseInitializeCallback(InitPurchaseResult result);
}
