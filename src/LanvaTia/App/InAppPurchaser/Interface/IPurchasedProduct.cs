/*
 * Records one purchase: the product identifier, its metadata, receipt and transaction identifier,
 * and whether it came from a purchase or a restore; unlike IProduct, the identifier here is a
 * plain string.
 */
using LanvaTia.App.InAppPurchaser.Data;
using LanvaTia.App.InAppPurchaser.Events;

namespace LanvaTia.App.InAppPurchaser.Interface
{
    public interface IPurchasedProduct
    {
        #region Properties     
        string ProductId
        {
            get;
            set;
        }

        ProductMetadata MetaData
        {
            get;
            set;
        }

        string Receipt
        {
            get;
            set;
        }
        string TransactionId
        {
            get;
            set;
        }

        PurchaseStatus Status
        {
            get; 
            set;
        }
        #endregion
    }
}
