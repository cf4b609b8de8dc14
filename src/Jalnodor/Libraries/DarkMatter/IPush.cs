/*
 * Push notification contract with permission requests and per-user token updates; the old user id
 * is optional and defaults to null.
 */
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface IPush
    {
        bool initialized { get; }
        string token { get; }

        void PreInitialize();
        IPromise<Response> Initialize();
        IPromise<Response> Initialize(IManifest manifest, IDarkMatter darkMatter, INetworkManager networkManager, IGameService gameService, IUserService userService);
        IPromise<Response> requestPermissions();
        IPromise<Response> updateTokenForUser(string userId, string oldUserId = null);
    }
}
