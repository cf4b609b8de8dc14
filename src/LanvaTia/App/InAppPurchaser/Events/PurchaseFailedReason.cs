namespace LanvaTia.App.InAppPurchaser.Events
{
    /// <summary>
    /// Why the store refused or dropped a purchase; UserCancelled is the player's own choice.
    /// </summary>
    public enum PurchaseFailedReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        Unknown
    }
}
