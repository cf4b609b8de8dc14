using System;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Chronos;
using LanvaTia.GameKit.Chronos.Data;
using Zenject;

namespace LanvaTia.GameKit.DailyReward
{
    /// <summary>
    /// The daily reward of DailyRewardConfig: once claimed, it is claimable again from the start of
    /// the next day. The claim is a timer in the profile's CloudTimeManager, on the game's cloud clock.
    /// </summary>
    public class DailyRewardManager : AbstractGameSystem
    {
        private const string TIMER_ID = "daily_reward";

        [Inject] private GameData _gameData;

        private DailyRewardConfig Config
        {
            get { return _gameData.GetGlobalData<DailyRewardConfig>(); }
        }

        private CloudTimeManager Timers
        {
            get
            {
                var timers = _gameData.GetProfileData<CloudTimeManager>();
                timers.Initialize();
                return timers;
            }
        }

        /// <summary>
        /// Whether a daily reward is configured at all.
        /// </summary>
        public bool HasExistReward
        {
            get { return !string.IsNullOrEmpty(Config.rewardBundle); }
        }

        public bool HasReward()
        {
            var timers = Timers;
            var timer = timers.GetTimer(TIMER_ID);
            return HasExistReward && (timer == null || timer.Expired(timers.CloudTimeNow));
        }

        /// <summary>
        /// Starts the wait for the next one, saves, and returns the bundle to grant.
        /// </summary>
        public string ClaimReward()
        {
            var timers = Timers;
            timers.AddTimer(CloudTimeUnit.CreateNewDayTimer(TIMER_ID, timers.CloudTimeNow), true);
            _gameData.SaveProfileData();
            return Config.rewardBundle;
        }

        public TimeSpan GetRemainTime()
        {
            var timers = Timers;
            var timer = timers.GetTimer(TIMER_ID);
            return timer == null ? TimeSpan.Zero : timer.GetExpiredTime(timers.CloudTimeNow);
        }
    }
}
