/*
 * Holds a product's localized store details: title, description, currency code, and the price as
 * both a decimal and a display string.
 */
using LanvaTia.App.InAppPurchaser.Interface;

namespace LanvaTia.App.InAppPurchaser.Data
{
    public class ProductMetadata
    {
        public string isoCurrencyCode;
        public string localizedDescription;
        public decimal localizedPrice;
        public string localizedPriceString;
        public string localizedTitle;
    }
}
