/*
 * Per-profile banner records keyed by id. GetBanner returns the stored record, or creates, stores
 * and returns a new one with zero clicks.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

public class BannerData : IProfileData
{
    public Dictionary<string, ProfileBanner> banners = new Dictionary<string, ProfileBanner>();

    public ProfileBanner GetBanner(string id)
    {
        if (banners.ContainsKey(id))
        {
            return banners[id];
        }

        var newBanner = new ProfileBanner()
        {
            id = id,
            clickTimes = 0
        };

        banners[id] = newBanner;
        return newBanner;
    }
}

public class ProfileBanner
{
    public string id;
    public int clickTimes;
}
