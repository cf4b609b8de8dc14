/*
 * Callbacks from the in-app purchase system. They report whether store initialization succeeded or
 * failed, the outcome of each purchase, and whether restoring purchases succeeded.
 */
using System.Collections.Generic;
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Events
{
    /// <summary>
    /// Event handler for In-App Purchase listener.
    /// </summary>
    public interface IPurchaseListener
    {
        void OnInitialized(List<IPurchasedProduct> productMeta);
        void OnInitializeFailed(InitPurchaseResult result);
        void OnPurchaseSuccess(IPurchasedProduct purchasedProduct);
        void OnPurchaseFailed(IPurchasedProduct purchasedProduct, PurchaseFailedReason reason);
        void OnRestored(bool isSuccess);
    }
}
