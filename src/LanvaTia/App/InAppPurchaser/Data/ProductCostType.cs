namespace LanvaTia.App.InAppPurchaser.Data
{
    public enum ProductCostType
    {
        /// <summary>
        /// FREE is 0, the default for an unset field of this type.
        /// </summary>
        FREE,
        MONEY
    }
}
