namespace Hearts.UI.BannerNotification.Data
{
    /// <summary>
    /// No explicit values, so CrossPromotion is 0 and each type's number is its position. Inserting
    /// or reordering members changes the numbers of every later type, so add new types after
    /// Upsight. Any stored or transmitted numeric value would otherwise point to a different banner
    /// behaviour.
    /// </summary>
    public enum BannerType
    {
        /// <summary>
        /// Show image then click to open URL.
        /// </summary>
        CrossPromotion,

        /// <summary>
        /// Show somehow canvas to collect daily reward.
        /// </summary>
        DailyReward,

        /// <summary>
        /// Doing nothing but show text in banner!
        /// </summary>
        LimitedTimeEvent,

        /// <summary>
        /// Show incentivised add, user will get some good reward if they look at it.
        /// </summary>
        IncentivisedAd,

        /// <summary>
        /// Open an URL link in anywhere on device!
        /// </summary>
        WebsiteLink,

        /// <summary>
        /// Open link to play with follow opponent.
        /// </summary>	
        GameModeRedirect,

        /// <summary>
        /// Open Gem-store in home scene!
        /// </summary>
        StoreLauncher,

        /// <summary>
        /// Open Player voice on upsight.
        /// </summary>
        UserVoice,

        /// <summary>
        /// Open store and jump to one tab! (vip, gem, bundle)
        /// </summary>	
        OpenStoreTab,

        /// <summary>
        /// In WebGL game, Open/Refresh iframe link to another game.
        /// In unity standalone. Open url link to another game.
        /// </summary>
        PlayGame,

        /// <summary>
        /// Open reward page, nedd some parameters for it.
        /// </summary>
        OpenReward,

        /// <summary>
        /// Show ad pop up by facebook/admob library.
        /// </summary>
        OpenRewardedAd,

        /// <summary>
        /// Smart way to open IAP (just call your method :D)
        /// </summary>         
        IAP,

        /// <summary>
        /// Auto Integration with Native Share on iOS and Android!
        /// </summary>
        NativeShare,

        /// <summary>
        /// Show fullscreen or modal with Upsight!!
        /// </summary>
        Upsight
    }
}
