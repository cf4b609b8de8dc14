/*
 * Analytics contract. Generic events carry a category, two subcategories and a value; purchases
 * carry the product, USD price, timestamp and transaction id.
 */
namespace Jalnodor.Libraries.DarkMatter
{
    public interface IAnalyticsTracker
    {
        void SendAnalyticsEvent(string eventName, string category, string subcategory1, string subcategory2, string value, params string[] customParameters);
        void SendPurchaseEvent(string productID, float usdPrice, string transactionTimeInMillis, string transactionID, params string[] customParameters);
    }
}
