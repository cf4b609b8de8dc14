/*
 * User service contract: initialization, optionally with explicit collaborators; local user setup
 * that may reset to defaults; a user token; and a write-only newUser flag.
 */
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface IUserService
    {
        void PreInitialize();
        IPromise<Response> Initialize();
        IPromise<Response> Initialize(IManifest manifest, IDarkMatter darkMatter, IUserServiceProfileManager profileManager, INetworkManager networkManager, IGameService gameService);
        IPromise<Response> InitializeLocalUser(bool resetToDefaults);

        string userToken { get; set; }
        bool newUser { set; }
    }
}
