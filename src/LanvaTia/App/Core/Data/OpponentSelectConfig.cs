using LanvaTia.GameKit.Match.GameMode;

namespace LanvaTia.App.Core.Data
{
    /// <summary>
    /// Opponent select settings: the highlight's time per step while spinning, and the respin cost
    /// for each number of locked slots (0 to 2).
    /// </summary>
    [Manifest]
    [DontSave]
    public class OpponentSelectConfig : IGlobalData
    {
        public float TimeSpin;
        public GameModeCost[] RespinCosts;

        /// <summary>
        /// Null when no cost is set for that many locks.
        /// </summary>
        public GameModeCost GetRespinCost(int lockedCount)
        {
            return lockedCount < RespinCosts.Length ? RespinCosts[lockedCount] : null;
        }
    }
}
