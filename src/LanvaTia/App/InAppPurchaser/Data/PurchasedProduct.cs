/*
 * Carries the result of one purchase: product id, transaction id, receipt text, status and store
 * metadata, all as settable properties with no logic of their own.
 */
using UnityEngine;

namespace LanvaTia.App.InAppPurchaser.Data
{
    public class PurchasedProduct : Interface.IPurchasedProduct
    {
	    public PurchasedProduct() {}

        public ProductMetadata MetaData { get; set; }
        public string Receipt { get; set; }
        public string TransactionId { get; set; }
        public string ProductId { get; set; }
        public Interface.PurchaseStatus Status { get; set; }
    }
}
