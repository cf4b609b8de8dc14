/*
 * Copies the bundle map from a purchase config into a new product dictionary under the same keys.
 * When the config has no bundles, the call returns early and leaves Products as it was.
 */
using System.Collections.Generic;
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Data
{
    public class ProductManifest : IProductManifest
    {
        public ProductManifest() { }

        public string VerifyReceiptURL { get; set; }
        public Dictionary<string, IProduct> Products { get; set; }

        public void LoadSetting(PurchaseConfig setting)
        {
            
            if (setting.InAppBundles == null)
            {
                return;
            }

            // A fresh dictionary replaces any earlier one, so a second load drops products added
            // by the first.
            Products = new Dictionary<string, IProduct>();



            foreach (var product in setting.InAppBundles)
            {
                Products.Add(product.Key, product.Value);
            }
        }
    }
}
