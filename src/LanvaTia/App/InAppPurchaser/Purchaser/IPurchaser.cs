/*
 * Contract for a store purchaser that takes the product list to set up, buys one product per call,
 * restores with no arguments and accepts one listener for purchase events.
 */
using System.Collections.Generic;
using LanvaTia.App.InAppPurchaser.Events;
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Purchaser
{
    public interface IPurchaser
    {
        #region Func
        void InitProduct(List<IProduct> products);
        void PurchaseProduct(IProduct product);
        void RestoreProduct();
        void SetListener(IPurchaseListener listener);
        #endregion
    }
}
