/*
 * The three kinds of product purchase: consumable, non-consumable and subscription.
 */
namespace LanvaTia.App.InAppPurchaser.Interface
{
    public enum PurchaseType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
