namespace Hearts.UI.BannerNotification.Data
{
    /// <summary>
    /// Data of EventName.BannerClick: the banner's type and, for an Upsight banner, its hook.
    /// </summary>
    public class BannerClickEvent
    {
        public BannerType type;
        public string upsightHook;
    }
}
