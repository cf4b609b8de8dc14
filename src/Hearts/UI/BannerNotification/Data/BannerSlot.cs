using System.Collections.Generic;

namespace Hearts.UI.BannerNotification.Data
{
    /// <summary>
    /// A place on the main menu and the banners shown there, in order.
    /// </summary>
    public class BannerSlot
    {
        public string SlotId;
        public List<Banner> Banners = new List<Banner>();
    }
}
