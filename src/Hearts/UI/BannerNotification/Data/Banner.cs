using System.Collections.Generic;
using LanvaTia.GameKit.Match.GameMode;

namespace Hearts.UI.BannerNotification.Data
{
    /// <summary>
    /// One main-menu banner from BannerNotificationConfig. Type picks its view; LimitTimes caps the
    /// clicks counted in the profile's BannerData; Information holds the view's own keys (spriteName,
    /// tabName, url, ...).
    /// </summary>
    public class Banner
    {
        public string BannerId;
        public BannerType Type;
        public int LimitTimes;
        public string StoreItemId;
        public string RewardId;
        public GameModeCost Cost;
        public Dictionary<string, string> Information = new Dictionary<string, string>();
    }
}
