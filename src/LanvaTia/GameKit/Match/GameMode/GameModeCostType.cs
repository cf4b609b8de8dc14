
/*
 * How a game mode is paid for: free, with currency, or by watching an ad.
 */
namespace LanvaTia.GameKit.Match.GameMode
{
    public enum GameModeCostType
    {
        FREE,
        CURRENCY,
        WATCH_AD,
    }
}
