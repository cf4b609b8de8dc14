/*
 * Contract for the game service session. It covers initialization and guest or Facebook login,
 * logout and conflict resolution, each returning a promise of Response. It also offers helpers
 * that build authenticated request headers, signatures and bodies.
 */
using System.Collections.Generic;
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface IGameService
    {
        bool initialized { get; }

        void PreInitialize();
        IPromise<Response> Initialize(GameServiceConfiguration config);
        /// <summary>
        /// This overload receives its collaborators directly, along with a default configuration.
        /// </summary>
        IPromise<Response> Initialize(IManifest manifest, IDarkMatter darkMatter, IUserService userService, IUserServiceProfileManager profileManager, IUsertypes usertypes, INetworkManager networkManager, GameServiceConfiguration defaultConfig);
        IPromise<Response> loginGuest();
        IPromise<Response> loginFacebook(string token, bool forceOverwrite, string guestId);
        IPromise<Response> logout();
        IPromise<Response> resolveConflictFacebook(string userid);

        string facebookToken { get; set; }
        GameServiceLoginStatus loginStatus { get; }

        void invalidateSession();
        void invalidateInstall();
        /// <summary>
        /// Request helpers: headers, a signature hash over a body string, and bodies with auth
        /// values added.
        /// </summary>
        Dictionary<string, string> generateHeadersForRequest(GameServiceRequest request);
        string generateSignatureHash(string body);
        bool hasLoginCredentials();
        Dictionary<string, object> getRequestBodyWithAuthValues(GameServiceRequest request);
        GameServiceConfiguration getActiveConfig();
        string getActiveConfigKey();
        Dictionary<string, GameServiceConfiguration> getAllConfig();
        IGameServiceConfigurationService getConfigService();

        /// <summary>
        /// Count of failed initialization attempts.
        /// </summary>
        int failedInitAttempts { get; }
    }
}
