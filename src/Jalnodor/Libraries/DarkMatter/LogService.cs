/*
 * Static logging hub with no output of its own: each Log method raises its matching event only
 * when there is a subscriber and verbosity is at or below that level. Verbosity starts at None, so
 * nothing is forwarded until it is lowered. For example, with verbosity set to Warning, LogWarning
 * and LogError reach their subscribers while Log and LogVerbose are dropped.
 */
namespace Jalnodor.Libraries.DarkMatter
{
    public static class LogService
    {
        public delegate void LogHandler(object message);

        /// <summary>
        /// The numeric order is what the verbosity comparisons use, with None above every real
        /// level.
        /// </summary>
        public enum LogLevel : byte
        {
            Verbose = 0,
            Info    = 1,
            Warning = 2,
            Error   = 3,
            None    = 4
        }

        private static LogLevel _verbosity = LogLevel.None;
        public static LogLevel verbosity {
            get
            {
                return _verbosity;
            }
            set
            {
                _verbosity = value;
            }
        }
        
        public static event LogHandler LogVerboseReceived;
        private static void OnLogVerboseReceived(object message)
        {
            if (LogVerboseReceived != null && verbosity <= LogLevel.Verbose)
            {
                LogVerboseReceived(message);
            }
        }

        public static event LogHandler LogReceived;
        private static void OnLogReceived(object message)
        {
            if (LogReceived != null && verbosity <= LogLevel.Info)
            {
                LogReceived(message);
            }
        }

        public static event LogHandler LogWarningReceived;
        private static void OnLogWarningReceived(object message)
        {
            if (LogWarningReceived != null && verbosity <= LogLevel.Warning)
            {
                LogWarningReceived(message);
            }
        }

        public static event LogHandler LogErrorReceived;
        private static void OnLogErrorReceived(object message)
        {
            if (LogErrorReceived != null && verbosity <= LogLevel.Error)
            {
                LogErrorReceived(message);
            }
        }

        public static void LogVerbose(object message)
        {
            OnLogVerboseReceived(message);
        }

        public static void Log(object message)
        {
            OnLogReceived(message);
        }

        public static void LogWarning(object message)
        {
            OnLogWarningReceived(message);
        }

        public static void LogError(object message)
        {
            OnLogErrorReceived(message);
        }
    }
}
