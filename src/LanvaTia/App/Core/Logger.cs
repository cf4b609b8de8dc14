using UnityEngine;

namespace LanvaTia.App.Core
{
    /// <summary>
    /// Game system with log calls by severity: message, success, special, warning and error. Each
    /// takes the text and an optional system name that defaults to an empty string. It overrides
    /// every lifecycle hook of AbstractGameSystem.
    /// </summary>
    public class Logger : AbstractGameSystem
    {
        /// <summary>
        /// Sends one message tagged with the system name "Logger".
        /// </summary>
        public void Initialize()
        {
            LogMessage("Initialize", "Logger");
        }

        public void LogMessage(string aMessage, string systemName = "")
        {
        }
        public void LogSuccess(string aMessage, string systemName = "")
        {
        }
        public void LogSpecial(string aMessage, string systemName = "")
        {
        }
        public void LogWarning(string aMessage, string systemName = "")
        {
        }
        public void LogError(string aMessage, string systemName = "")
        {
        }

        public override void OnLevelLoaded(Level aLevel)
        {
        }

        public override void OnLevelReset(Level aLevel)
        {
        }

        public override void OnContextLoaded(Context aContext)
        {
        }

        public override void OnContextUnloaded(Context aContext)
        {
        }

        public override void OnAppPaused()
        {
        }

        public override void OnAppResumed()
        {
        }
    }
}
