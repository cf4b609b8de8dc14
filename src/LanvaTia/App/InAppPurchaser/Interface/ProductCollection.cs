using System.Collections.Generic;

namespace LanvaTia.App.InAppPurchaser.Interface
{
    /// <summary>
    /// Products keyed by their iap id, as IProductManifest keeps them.
    /// </summary>
    public class ProductCollection : Dictionary<string, IProduct>
    {
    }
}
