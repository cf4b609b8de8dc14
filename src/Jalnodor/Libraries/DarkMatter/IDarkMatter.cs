/*
 * Contract for the central library object. It exposes the initialization state, identity and
 * credential strings, the analytics tracker and its send flag, and the SDK version list. It also
 * has two Initialize overloads, error logging and a push service setter.
 */
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface IDarkMatter
    {
        bool initialized { get; }
        List<string> sdkVersions { get; }
        IAnalyticsTracker analytics { get; set; }
        string jalnodorID { get; set; }
        string userID { get; set; }
        string deviceID { get; }
        string gameVersion { get; }
        string platformID { get; set; }
        string gameID { get; set; }
        string gameSecret { get; set; }
        string gameKey { get; set; }
        bool isDebugBuild { get; }
        string gameToken { get; }
        bool sendAnalytics { get; set; }

        void PreInitialize();
        void Initialize(string gameID, string devToken, string prodToken);
        /// <summary>
        /// The longer overload also supplies the game version and debug flag, both of which are
        /// exposed read-only above.
        /// </summary>
        void Initialize(string gameID, string devToken, string prodToken, string gameVersion, bool isDebug);
        void AddSDKVersion(string sdkver);
        void LogDarkMatterError(string errorKey, DarkMatterError error);
        void LogDarkMatterError(string eventName, string value, params string[] customParameters);
        void setPushService(IPush pushService);
    }
}
