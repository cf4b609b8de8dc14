/*
 * Per-profile ad session state: the remaining ad play sessions with an enable flag, and the
 * binary-encoded local time of the last new-day check.
 */
using System;
using LanvaTia.App.Core.Data;

public class AdPlaySessionData
{
    public int playSession;
    public bool enable;
}

public class AdsViewData : IProfileData
{
    public AdPlaySessionData adSessionData = new AdPlaySessionData();

    public long lastOpen = -1;

    public AdsViewData()
    {
    }

    public bool CheckingUpdateForNewSession()
    {
        if (lastOpen == -1)
        {
            lastOpen = DateTime.Now.ToBinary();
            return true;
        }
        DateTime date = DateTime.FromBinary(lastOpen);

        // The first call ever also counts as new. A later year always counts as a new day, and
        // within a year only a later day-of-year does, so a clock set backwards returns false.
        if (DateTime.Now.Year > date.Year || 
           (DateTime.Now.Year == date.Year && DateTime.Now.DayOfYear > date.DayOfYear))
        {
            lastOpen = DateTime.Now.ToBinary();
            return true;
        }

        return false;
    }
}
