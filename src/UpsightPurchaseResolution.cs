/// <summary>
/// Purchase outcomes: Buy at zero, then Cancel, Fraud and Refund.
/// </summary>
public enum UpsightPurchaseResolution
{
    Buy = 0,
    Cancel,
    Fraud,
    Refund
}
