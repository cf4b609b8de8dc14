/*
 * Pairs the purchaser that buys products with the product collection it works on; callers can read
 * both but set neither.
 */
using LanvaTia.App.InAppPurchaser.Purchaser;

namespace LanvaTia.App.InAppPurchaser.Interface
{
    public interface IProductManager
    {
        IPurchaser Purchaser
        { 
            get;
        }

        ProductCollection Products
        { 
            get;
        }
    }
}
