#if UNITY_EDITOR || UNITY_DEVELOPMENT

using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.Achievement.Mission;
using Zenject;

namespace LanvaTia.Console
{
    /// <summary>
    /// Command for Mission Console
    /// </summary>
    public abstract class MissionCommand : DebugConsoleCommand
    {
        [Inject] protected GameData _gameData;
        [Inject] protected LocalizationManager _localization;
        [Inject] protected MissionManager _mission;
        [Inject] protected GameKit.Achievement.UnlockSystem.AchievementManager _achievable;

        protected MissionCommand()
        {
        }

        public override void Execute(string[] args)
        {
        }

        public override string HelpInfo()
        {
            return string.Empty;
        }
    }
}

#endif
