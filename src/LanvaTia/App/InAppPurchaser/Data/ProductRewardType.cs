namespace LanvaTia.App.InAppPurchaser.Data
{
    public enum ProductRewardType
    {
        /// <summary>
        /// NONE is 0, so an unset field of this type reads as NONE.
        /// </summary>
        NONE,
        REMOVE_ADS
    }
}
