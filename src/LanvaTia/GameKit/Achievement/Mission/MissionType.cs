/*
 * Eleven kinds of mission goal, from playing and winning a match to watching an ad.
 */
namespace LanvaTia.GameKit.Achievement.Mission
{
    public enum MissionType
    {
        Play,
        Win,
        ShootTheMoon,
        UsePowerUp,
        ActiveItem,
        Collect,
        Spin,
        ClaimReward,
        OpenChest,
        ReachStarLevel,
        WatchAd
    }
}
