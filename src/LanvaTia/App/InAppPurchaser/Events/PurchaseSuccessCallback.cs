/*
 * Signature for a completed-purchase notice that receives the purchased product.
 */
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Events
{
    public delegate void PurchaseSuccessCallback(IPurchasedProduct purchasedProduct);
}
