/*
 * Describes a sellable product through its purchase kind, its platform identifier object and its
 * metadata, all three readable and writable.
 */
using LanvaTia.App.InAppPurchaser.Data;

namespace LanvaTia.App.InAppPurchaser.Interface
{
    public interface IProduct
    {
        PurchaseType Type
        {
            get;
            set;
        }

        IPlatformProductID ProductId
        {
            get;
            set;
        }

        ProductMetadata ProductMeta
        {
            get;
            set;
        }
    }
}
