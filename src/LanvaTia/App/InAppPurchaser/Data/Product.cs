/*
 * Describes a purchasable item: its purchase type, its per-platform product id, and store
 * metadata. TinyJSON leaves the metadata out of encoding, and the interface properties wrap the
 * public fields.
 */
using LanvaTia.App.InAppPurchaser.Interface;
using LanvaTia.App.Core.Data;
using UnityEngine.Purchasing;
using TinyJSON;

namespace LanvaTia.App.InAppPurchaser.Data {
    public class Product : IProduct {

        public Product() { }

        [Include]
        public PurchaseType type;

        public PurchaseType Type {
            get { return type; }
            set { type = value; }
        }

        [Include]
        [ManifestId]
        public PlatformProductID productId;

        public IPlatformProductID ProductId {
            get {
                return productId;
            }
            // The cast passes null through but throws InvalidCastException for any other
            // IPlatformProductID implementation.
            set { productId = (PlatformProductID)value; }
        }

        [Exclude]
        public ProductMetadata productMeta;

        public ProductMetadata ProductMeta {
            get { return productMeta; }
            set { productMeta = value; }
        }

        public string GetProductId()
        {
            // Gives an empty string instead of null when no id object is set, though the selected
            // platform field may itself be null.
            return ProductId == null ? string.Empty : ProductId.getId;
        }
    }
}
