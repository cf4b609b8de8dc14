/*
 * Signature for a failed-purchase notice that carries the product and the reason it failed.
 */
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Events
{
    public delegate void PurchaseFailedCallback(IPurchasedProduct purchasedProduct, PurchaseFailedReason reason);
}
