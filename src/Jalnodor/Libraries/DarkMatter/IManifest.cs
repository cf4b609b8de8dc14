/*
 * Contract for a remote manifest. It is initialized against the library, user types, network
 * manager and game service. It offers typed lookup along a key path with a default value,
 * promise-based update checks, and nullable timestamps for checks and server time.
 */
using System;
using RSG;

namespace Jalnodor.Libraries.DarkMatter
{
    public interface IManifest
    {
        bool initialized { get; }
        bool hasManifest { get; }
        bool checkingForUpdate { get; }
        DateTime? timeOfLastCheck { get; }
        DateTime? lastServerTimestamp { get; }
        DateTime? currentServerTimestamp { get; }
        string revisionID { get; }

        void PreInitialize();
        void Initialize(IDarkMatter dm, IUsertypes nm, INetworkManager nt, IGameService gs);
        void InvalidateManifest();
        T GetValue<T>(T defaultValue, params string[] keys);
        IPromise<bool> HasNewManifest();
        IPromise<Response> CheckForUpdate();
        IPromise<Response> UpdateManifest();
        bool HasManifestExpiryElapsed();
    }
}
