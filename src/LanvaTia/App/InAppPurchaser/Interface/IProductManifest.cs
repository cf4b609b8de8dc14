/*
 * Holds a receipt-verification URL and a product table keyed by string as a manifest of
 * purchasable items, both settable.
 */
using System.Collections.Generic;

namespace LanvaTia.App.InAppPurchaser.Interface
{
    public interface IProductManifest
    {
        string VerifyReceiptURL
        {
            get;
            set;
        }

        Dictionary<string, IProduct> Products
        {
            get;
            set;
        }
    }
}
