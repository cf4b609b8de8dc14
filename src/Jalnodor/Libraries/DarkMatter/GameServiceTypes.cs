/*
 * Holds the key strings, the request type and the manifest cache used to talk to the game server,
 * plus the node that starts the game service during boot. GameServiceRequest resolves its relative
 * path against the game service's active configuration and asks that service for auth body values
 * and headers each time they are read, then hands itself to the network manager. Manifest keeps
 * the last server manifest in memory, in PlayerPrefs and in a file under the persistent data path.
 * Its PreInitialize loads that cache, Initialize wires dependencies, and CheckForUpdate or
 * UpdateManifest fetch, validate and store a manifest and then re-derive its expiry.
 * GameServiceNode resets, pre-initializes and initializes these singletons in that order.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using TimeProvider = Jalnodor.Libraries.DarkMatter.Nucleus.TimeProvider;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using RSG;
using TinyJSON;

namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// PlayerPrefs key names, grouped by a "login:" or "GameService:" prefix.
    /// </summary>
    public class GameServicePlayerPrefKeys
    {
        public const string INSTALL_ID = "login:install_id";
        public const string USER_TOKEN = "login:user_token";
        public const string NONCE = "login:nonce";
        public const string FACEBOOK_TOKEN = "login:facebook_token";
        public const string FAILED_INIT_ATTEMPTS_PREFS_KEY = "GameService:failed_init_attempts";
    }

    public class GameServiceManifestKeys
    {
        public const string GAMESERVICE = "gameService";
        public const string SEND_ANALYTICS = "sendAnalytics";
    }
    
    public class GameServiceAnalyticKeys
    {
        public const string NAME_INIT = "_gsinit";
        public const string NAME_LOGIN = "_gslogin";
        public const string NAME_ACCOUNT_CONFLICT = "_gsconf";
        public const string NAME_LOGOUT = "_gslogout";
        public const string NAME_CONFIGURATION = "_gsconfige";

        public const string VALUE_SUCCESS = "success";
        public const string VALUE_FAIL = "fail";

        public const string CATEGORY_GUEST = "guest";
        public const string CATEGORY_FACEBOOK = "facebook";
    }

    public class GameServiceEndpointKeys
    {
        public const string IDENTIFY = "identify";
        public const string LOGIN = "login";
        public const string PUSH_TOKEN_UPDATE = "updatePushToken";
    }

    public class GameServiceEndpointUrls
    {
        public const string IDENTIFY = "/users/identify";
        public const string LOGIN = "/users/login/facebook";
        /// <summary>
        /// Relative path with two string.Format slots that a caller must fill before sending.
        /// </summary>
        public const string PUSH_TOKEN_UPDATE = "/notifications/{0}/{1}/token/update";
    }

    public class GameServiceLogKeys
    {
        public const string del = "::";
    }

    /// <summary>
    /// Each read of url, rawBody and headers is computed from the game service. A change to its
    /// active configuration or auth values therefore applies to a request built earlier but sent
    /// later.
    /// </summary>
    public class GameServiceRequest : IRequest
    {
        private   IGameService  _gameService;
		private   INetworkManager networkManager;
        internal  string        _url;

        public HTTPMethods type { get; set; }

        public Uri url
        {
            get
            {
                try
                {
                    // Combines the relative path with the active config's base URL. Any failure,
                    // such as a missing config or a path Uri cannot combine, yields null rather
                    // than throwing.
                    GameServiceConfiguration config = _gameService.getActiveConfig();
                    return new Uri(config.baseUrl, _url);                       
                }
                catch (Exception)
                {
                    return null;
                }

            }
        }

        public Dictionary<string, object> body { get; set; }

        public byte[] rawBody
        {
            get
            {
                // With auth on, the game service builds the body that carries its auth values in
                // place of this one. Without auth, the stored body is serialized as is.
                if (auth == true)
                {
                    Dictionary<string, object> bodyWithAuth = _gameService.getRequestBodyWithAuthValues(this);
                    return System.Text.Encoding.ASCII.GetBytes(JSON.Dump(bodyWithAuth));
                }
                else
                {
                    return System.Text.Encoding.UTF8.GetBytes(JSON.Dump(body));
                }

            }
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return _gameService.generateHeadersForRequest(this);
            }
        }
        public bool auth;

        #region Public API
        public GameServiceRequest(HTTPMethods type, string url)
            : this(type, url,
            new Dictionary<string, object>(), true,
            NetworkManager.Instance, GameService.Instance) { }

        public GameServiceRequest(HTTPMethods type, string url, Dictionary<string, object> body)
            : this(type, url, body, true,
            NetworkManager.Instance, GameService.Instance) { }

        public GameServiceRequest(HTTPMethods type, string url, Dictionary<string, object> body, bool auth)
            : this(type, url, body, auth,
            NetworkManager.Instance, GameService.Instance) { }
        #endregion

        #region Internal Use
        /// <summary>
        /// A null or empty path is rejected up front, so url is never built from it. A null manager
        /// or service falls back to the singletons, so callers can pass their own implementations
        /// or rely on the defaults.
        /// </summary>
        public GameServiceRequest(HTTPMethods type, string url, Dictionary<string, object> body, bool auth, INetworkManager manager, IGameService gs)
        {
            this.type   = type;
            if (String.IsNullOrEmpty(url))
            {
                throw DarkMatterErrorService.Instance.error(GameServiceErrorCode.URL_INVALID.ToString());
            }
            this._url   = url;
            this.body   = body;
            this.auth   = auth;

            if (manager != null)
            {
                this.networkManager = manager;
            }
            else
            {
                this.networkManager = NetworkManager.Instance;
            }

            if (gs != null)
            {
                this._gameService = gs as IGameService;
            }
            else
            {
                this._gameService = GameService.Instance as IGameService;
            }
        }
        #endregion

        /// <summary>
        /// Wraps the network manager's promise in a fresh one that forwards either the response or
        /// the error.
        /// </summary>
        public IPromise<Response> send()
        {
            Promise<Response> requestPromise = new Promise<Response>();
			networkManager.Send(this)
                .Then(response => {
                    requestPromise.Resolve(response);
                })
                .Catch(error => {
                    requestPromise.Reject(error);
                });
            return requestPromise;
        }
    }

    [Serializable]
    public class Manifest : IManifest
    {
        #region PUBLIC API
        public static      bool        VERBOSE = false;
        public      const  string      MANIFEST_BASE_GET_URL               = "/manifest/";
        public      const  string      MANIFEST_HAS_NEW_URL                = "hasnew/";
        public      const  string      TIMESTAMP_MF_KEY                    = "timestamp";
        public      const  string      NEW_MANIFEST_MF_KEY                 = "new_manifest";
        public      const  string      MANIFEST_MF_KEY                     = "manifest";
        public      const  string      MANIFEST_HASH_MF_KEY                = "manifest_hash";
        public      const  string      MANIFEST_REV_ID_MF_KEY              = "manifest_revision_id";
        public      const  string      USERTYPES_MF_KEY                    = "usertypes";
        public      const  string      MID_MF_KEY                          = "mid";
        public      const  string      PID_MF_KEY                          = "pid";
        public      const  string      QA_MF_KEY                           = "qa";
        private     const  string      MANIFEST_HASH_PREFS_KEY             = "Jalnodor.Libraries.DarkMatter.Manifest.Hash";
        private     const  string      MANIFEST_REV_ID_PREFS_KEY           = "Jalnodor.Libraries.DarkMatter.Manifest.RevisionId";
        private     const  string      LAST_CHECK_TIME_PREFS_KEY           = "Jalnodor.Libraries.DarkMatter.Manifest.timeOfLastCheck";
        private     const  string      LAST_SERVER_TIME_PREFS_KEY          = "Jalnodor.Libraries.DarkMatter.Manifest.lastServerTimestamp";
        private     const  string      MANIFEST_EXPIRY_PREFS_KEY           = "Jalnodor.Libraries.DarkMatter.Manifest.manifestExpiryTimestamp";
        private     const  string      MANIFEST_SAVE_FILENAME              = "Jalnodor.Libraries.DarkMatter.Manifest";
        private     const  long        MANIFEST_EXPIRY_PERIOD_DEFAULT      = 604800; // in seconds = a week
        private     const  string      CHECK_FOR_UPDATE_NO_UPDATE_REQURIED = "No manifest update required";
        private     const  string      CHECK_FOR_UPDATE_NEW_MANIFEST       = "The manifest has been updated";

        private     IDarkMatter     _darkMatter;
        private     IUsertypes      _usertypes;
        private     INetworkManager _networkManager;
        private     IGameService    _gameService;

        [NonSerialized]
        private     string                      _revisionID                         = string.Empty;
        [NonSerialized]
        private     string                      _localManifestHash                  = null;
        [NonSerialized]
        private     ProxyObject                 _localManifest                      = null;
        /// <summary>
        /// Expiry window in seconds. It starts at the one-week default and is replaced from the
        /// manifest by UpdateValuesFromManifest.
        /// </summary>
        [NonSerialized]
        private     long                        MANIFEST_EXPIRY_PERIOD              = MANIFEST_EXPIRY_PERIOD_DEFAULT;
        [NonSerialized]
        private    DateTime                     manifestExpiryTime;

        private static Manifest                 _instance                           = null;


        // private init makes this a singleton
        private Manifest()
        {
        }
        public static Manifest Instance 
        {
            get 
            {
                if (_instance == null)
                {
                	_instance = new Manifest();
            	}
            	return _instance;
            }
        }
        /// <summary>
        /// Drops the singleton, so the next Instance access builds a blank object with no cached
        /// data until PreInitialize runs again.
        /// </summary>
        public static void Reset()
        {
            _instance = null;
        }
        [NonSerialized]
        private bool _initialized;
        public bool initialized {
            get
            {
                return _initialized;
            }
            private set
            {
                _initialized = value;
            }
        }

        public bool hasManifest
        {
            get
            {
                return _localManifest != null;
            }
        }

        [NonSerialized]
        private  bool    _checkingForUpdate   = false;
        public bool checkingForUpdate {
            get
            {
                return _checkingForUpdate;
            }
            private set
            {
                _checkingForUpdate = value;
            }
        }

        [NonSerialized]
        private  DateTime? _timeOfLastCheck  = null;
        public DateTime? timeOfLastCheck
        {
            get
            {
                return _timeOfLastCheck;
            }
            private set
            {
                _timeOfLastCheck = value;
            }
        }

        [NonSerialized]
        private  DateTime? _lastServerTimestamp  = null;
        public DateTime? lastServerTimestamp
        {
            get
            {
                return _lastServerTimestamp;
            }
            private set
            {
                _lastServerTimestamp = value;
            }
        }

        /// <summary>
        /// Estimates the server's current time by adding the local time elapsed since the last
        /// check to the server timestamp from that check. Example: a check at 10:00 UTC got server
        /// time 12:00:05, so at 10:30 this returns 12:30:05. It returns null if the local clock
        /// moved backwards or either stored time is more than a year older than now.
        /// </summary>
        public DateTime? currentServerTimestamp
        {
            get
            {
                if (this.timeOfLastCheck != null && this.lastServerTimestamp != null)
                {
                    TimeSpan delta = TimeProvider.Current.UtcNow - (DateTime)this.timeOfLastCheck;

                    if ((delta.TotalSeconds < 0) ||
                        (TimeProvider.Current.UtcNow.Year - ((DateTime)this.timeOfLastCheck).Year > 1) ||
                        (TimeProvider.Current.UtcNow.Year - ((DateTime)this.lastServerTimestamp).Year > 1))
                    {
                        return null;
                    }

                    return ((DateTime)this.lastServerTimestamp).Add(delta);
                    
                }
                return null;
            }
        }

        public string revisionID 
        {
            get
            {
                return _revisionID;
            }
        }

        /// <summary>
        /// Must run before Initialize, so that the cached manifest is in memory when Initialize
        /// reads values from it.
        /// </summary>
        public void PreInitialize()
        {
            LoadManifest();
        }

        public void Initialize()
        {
            Initialize(DarkMatter.Instance, Usertypes.Instance, NetworkManager.Instance, GameService.Instance);
        }

        /// <summary>
        /// All four dependencies are required. The usertypes object is initialized before the
        /// expiry window is read. initialized is set last, so CheckForUpdate, HasNewManifest and
        /// UpdateManifest reject until this whole method has completed.
        /// </summary>
        public void Initialize(IDarkMatter dm, IUsertypes ut, INetworkManager nt, IGameService gs)
        {
            if (dm == null || ut == null || nt == null || gs == null)
            {
                throw DarkMatterErrorService.Instance.error(DarkMatterErrorCode.DependenciesNull.ToString());
            }
            this._darkMatter    = dm;
            this._usertypes     = ut;
            this._networkManager    = nt;
            this._gameService   = gs;

            _usertypes.Initialize();
            UpdateValuesFromManifest(this);

            initialized = true;
        }

        /// <summary>
        /// Forgets only the hash, so the next RequestURL omits saved_hash. The manifest data stays
        /// in memory and on disk, and GetValue keeps returning it.
        /// </summary>
        public void InvalidateManifest()
        {
            _localManifestHash = null;
            PlayerPrefs.DeleteKey(MANIFEST_HASH_PREFS_KEY);
        }
        /// <summary>
        /// Treats keys as a path into the manifest and converts the node found there to T; with no
        /// keys, the whole manifest is converted. No manifest, a missing key or a failed conversion
        /// all return defaultValue, because everything after the assignment runs inside the try.
        /// </summary>
        public T GetValue<T>(T defaultValue, params string[] keys)
        {
            T ret = defaultValue;
            try
            {
                if (hasManifest)
                {
                    if (keys == null || keys.Length == 0)
                    {
                        ret = _localManifest.Make<T>();
                    }
                    else
                    {
                        ret = _localManifest.GetValueForKeys(keys).Make<T>();
                    }
                }
            }
            catch (Exception)
            {
                ret = defaultValue;
            }
            return ret;
        }
        public Dictionary<string, Variant> GetValues()
        {
            if (hasManifest)
            {
                // The as-cast also yields null when the root is not a string-keyed dictionary.
                return _localManifest.GetValue() as Dictionary<string, Variant>;
            }
            return null;
        }

        /// <summary>
        /// The flag makes an overlapping update check fail fast with AlreadyCheckingForUpdate.
        /// UpdateManifest clears the flag once its request settles.
        /// </summary>
        public IPromise<Response> CheckForUpdate()
        {
            if (!initialized)
            {
                return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.Uninitialized.ToString()));
            }
            if (!checkingForUpdate)
            {
                checkingForUpdate = true;
                return UpdateManifest();
            }
            return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.AlreadyCheckingForUpdate.ToString()));
        }

        /// <summary>
        /// Queries the hasnew endpoint and resolves with its new_manifest flag, without downloading
        /// a manifest or changing any local state. A failed request, or a response without that
        /// flag, rejects.
        /// </summary>
        public IPromise<bool> HasNewManifest()
        {
            if (!initialized)
            {
                return Promise<bool>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.Uninitialized.ToString()));
            }
            Promise<bool> newManifest = new Promise<bool>();
            string url = RequestURL(MANIFEST_BASE_GET_URL, MANIFEST_HAS_NEW_URL);
            GameServiceRequest request = new GameServiceRequest(HTTPMethods.Get, url, null, true, this._networkManager, this._gameService);
            request.send()
                .Catch(rsp =>
                {
                    newManifest.Reject(DarkMatterErrorService.Instance.error(rsp));
                })
                .Done(rsp =>
                {
                    if (rsp.success && rsp.data != null && rsp.data.ContainsKey(NEW_MANIFEST_MF_KEY))
                    {
                        newManifest.Resolve((bool)rsp.data[NEW_MANIFEST_MF_KEY]);
                    }
                    else
                    {
                        newManifest.Reject(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.UnableToHandleManifestResponse.ToString()));
                    }
                });
            return newManifest;
        }

        /// <summary>
        /// The request passes through HandleResponse, which validates the response and stores its
        /// state, and then into the step below, which records the check and handles persistence. A
        /// rejection anywhere in that chain lands in Catch.
        /// </summary>
        public IPromise<Response> UpdateManifest()
        {
            if (!initialized)
            {
                return Promise<Response>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.Uninitialized.ToString()));
            }
            Promise<Response>   updatePromise   = new Promise<Response>();
            string              url             = RequestURL(MANIFEST_BASE_GET_URL, string.Empty);
            GameServiceRequest  request         = new GameServiceRequest(HTTPMethods.Get, url, null, true, this._networkManager, this._gameService);
            request.send()
                .Then<bool>(rsp =>
                {
                    return HandleResponse(rsp);
                })
                .Then(newManifest =>
                {
                    // The check time is recorded whether or not the manifest changed. This keeps
                    // currentServerTimestamp paired with the timestamp HandleResponse just stored.
                    UpdateTimeOfLastCheck();
                    if (newManifest)
                    {
                        // Saving and re-reading the expiry window happen only for a new manifest.
                        // When the server reports no change, the in-memory copy is left as it was.
                        SaveManifest();
                        UpdateValuesFromManifest(this);
                    }
                    // Expiry is pushed out on every successful check, new manifest or not, using
                    // the window now in effect.
                    UpdateManifestExpiry();
                    updatePromise.Resolve(new Response(newManifest, newManifest ? CHECK_FOR_UPDATE_NEW_MANIFEST : CHECK_FOR_UPDATE_NO_UPDATE_REQURIED, null, null, newManifest ? _localManifest : null));
                })
                .Catch(err =>
                {
                    // RequestURL always appends '?', so this substring cuts off the whole query
                    // string, which keeps the saved hash, user ID and usertypes out of the log.
                    LogService.LogError("DarkMatter.Manifest:: Failed to download manifest at url: " + url.Substring(0, url.IndexOf('?')) + "\nError: " + err.Message);
                    updatePromise.Reject(DarkMatterErrorService.Instance.error(err));
                    // The flag is cleared on the failure path too, so a failed check does not
                    // block later ones.
                    checkingForUpdate = false;
                })
                .Done(res =>
                {
                    checkingForUpdate = false;
                });
            return updatePromise;
        }
        #endregion

        /// <summary>
        /// Validates the body before touching any state. timestamp and new_manifest are always
        /// required; manifest and manifest_hash are required only when new_manifest is true.
        /// Example: {timestamp, new_manifest:false} passes and keeps the cached manifest, while
        /// {timestamp, new_manifest:true, manifest} without manifest_hash rejects with
        /// ManifestResponseMissingKeys. On success it stores whichever optional fields are present
        /// and resolves with the new_manifest flag.
        /// </summary>
        private IPromise<bool> HandleResponse(Response response)
        {
            if (response.data == null)
            {
                return Promise<bool>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.UnableToHandleManifestResponse.ToString()));
            }

            if (!response.data.ContainsKey(TIMESTAMP_MF_KEY) ||
                !response.data.ContainsKey(NEW_MANIFEST_MF_KEY) ||
                ((bool)response.data[NEW_MANIFEST_MF_KEY] == true && (!response.data.ContainsKey(MANIFEST_MF_KEY) || !response.data.ContainsKey(MANIFEST_HASH_MF_KEY))))
            {
                return Promise<bool>.Rejected(DarkMatterErrorService.Instance.error(DarkMatterErrorCode.ManifestResponseMissingKeys.ToString()));
            }

            // The server time arrives as UTC Unix seconds.
            lastServerTimestamp = DateTimeEx.FromUTCUnixTimestamp((long)response.data[TIMESTAMP_MF_KEY]);

            if (response.data.ContainsKey(MANIFEST_REV_ID_MF_KEY))
            {
                string revID = (string)response.data[MANIFEST_REV_ID_MF_KEY];
                // An empty revision, platform ID or usertypes list leaves the current value in
                // place.
                if (!String.IsNullOrEmpty(revID))
                {
                    _revisionID = revID;
                }
            }

            if (response.data.ContainsKey(MANIFEST_HASH_MF_KEY))
            {
                _localManifestHash  = (string)response.data[MANIFEST_HASH_MF_KEY];
            }
            if (response.data.ContainsKey(MANIFEST_MF_KEY))
            {
                // A value that is not an object becomes null here, which makes hasManifest false.
                _localManifest      = response.data[MANIFEST_MF_KEY] as ProxyObject;

            }

            if (response.data.ContainsKey(PID_MF_KEY))
            {
                string platformID   = (string)response.data[PID_MF_KEY];
                if (!String.IsNullOrEmpty(platformID))
                {
                    _darkMatter.platformID  = platformID;
                }
            }

            if (response.data.ContainsKey(USERTYPES_MF_KEY))
            {

                List<string> userTypesList = response.data[USERTYPES_MF_KEY].Make<List<string>>();
                if (userTypesList != null && userTypesList.Count > 0)
                {
                    _usertypes.SetServerUserTypes(userTypesList);
                }
            }
            // Runs after the new manifest is in memory, so usertypes read their QA settings from
            // the manifest just received.
            _usertypes.UpdateValuesFromManifest(this);
            return  Promise<bool>.Resolved((bool)response.data[NEW_MANIFEST_MF_KEY]);
        }

        /// <summary>
        /// Builds the manifest request path. Example: prefix "/manifest/", game token "abc",
        /// version "1.2", postfix "hasnew/" and SDK versions ["1.0","3.0"] give
        /// "/manifest/abc/1.2/hasnew/?sdkvers[]=1.0&amp;sdkvers[]=3.0", followed by the optional
        /// saved_hash, userID and usertypes parameters.
        /// </summary>
        private string RequestURL(string prefix, string postfix)
        {
            string url  = prefix + _darkMatter.gameToken + '/' + _darkMatter.gameVersion + '/' + postfix + '?';

            bool  first = true;
            foreach (string sdkVersion in _darkMatter.sdkVersions)
            {
                url += (first ? String.Empty : "&") + "sdkvers[]=" + WWW.EscapeURL(sdkVersion);
                first = false;
            }

            // The hash is absent after InvalidateManifest or when no manifest has been cached.
            if (!string.IsNullOrEmpty(_localManifestHash))
            {
                url += "&saved_hash=" + _localManifestHash;
            }

            if (!string.IsNullOrEmpty(_darkMatter.userID))
            {
                url += "&userID=" + _darkMatter.userID;
            }

            url = _usertypes.AddUsertypesToRequestURL(url);

            return url;
        }

        /// <summary>
        /// Restores the timestamps, expiry and revision from PlayerPrefs, and restores the manifest
        /// from its file only when a saved hash exists.
        /// </summary>
        private void LoadManifest()
        {
            string          manifestHash    = null;
            ProxyObject     manifest        = null;

            if (PlayerPrefs.HasKey(LAST_CHECK_TIME_PREFS_KEY))
            {
                // Times are stored as DateTime.ToBinary strings, so FromBinary restores both the
                // value and its DateTimeKind.
                timeOfLastCheck     = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(LAST_CHECK_TIME_PREFS_KEY)));
            }
            if (PlayerPrefs.HasKey(LAST_SERVER_TIME_PREFS_KEY))
            {
                lastServerTimestamp = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(LAST_SERVER_TIME_PREFS_KEY)));
            }
            if (PlayerPrefs.HasKey(MANIFEST_EXPIRY_PREFS_KEY))
            {
                manifestExpiryTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(MANIFEST_EXPIRY_PREFS_KEY)));
            }
            else
            {
                // With no saved expiry, one is set from now. During PreInitialize this uses the
                // one-week default, because the manifest's window has not been read yet.
                UpdateManifestExpiry();
            }
            
            if (PlayerPrefs.HasKey(MANIFEST_REV_ID_PREFS_KEY))
            {
                _revisionID = PlayerPrefs.GetString(MANIFEST_REV_ID_PREFS_KEY);
            }

            if (PlayerPrefs.HasKey(MANIFEST_HASH_PREFS_KEY))
            {
	            manifestHash            = PlayerPrefs.GetString(MANIFEST_HASH_PREFS_KEY);

                // Read the file
                string              filecontents    = null;
                try 
                {
					using (System.IO.FileStream fs = System.IO.File.OpenRead(Application.persistentDataPath + "/" + MANIFEST_SAVE_FILENAME)) 
                    {
						using (System.IO.StreamReader sr = new System.IO.StreamReader(fs)) 
                        {
            	            filecontents            = sr.ReadToEnd();
                        }
                    }
                } 
                catch (Exception e) 
                {
                    // A missing or unreadable file is logged and treated as having no cached
                    // manifest.
                    LogService.LogError(e);
                }
                if (!String.IsNullOrEmpty(filecontents)) 
                {
                    manifest                        = JSON.Load(filecontents) as ProxyObject;
                }
            }

            // The hash and manifest are adopted together only when the file parsed into an object,
            // so loading never keeps a hash without data behind it.
            if (manifest != null)
            {
                _localManifestHash = manifestHash;
                _localManifest = manifest;
            }
        }

        /// <summary>
        /// Writes the hash, revision and server timestamp to PlayerPrefs and the manifest JSON to a
        /// file, replacing any earlier file. Each part is skipped when it is empty. The check time
        /// and expiry are stored by their own methods.
        /// </summary>
        private void SaveManifest()
        {
            if (lastServerTimestamp != null)
            {
                PlayerPrefs.SetString(LAST_SERVER_TIME_PREFS_KEY, ((DateTime)lastServerTimestamp).ToBinary().ToString());
            }
            if (!string.IsNullOrEmpty(_localManifestHash))
            {
                PlayerPrefs.SetString(MANIFEST_HASH_PREFS_KEY, _localManifestHash);
            }
            if (!string.IsNullOrEmpty(_revisionID))
            {
                PlayerPrefs.SetString(MANIFEST_REV_ID_PREFS_KEY, _revisionID);
            }

            if (_localManifest != null)
            {
                string json = JSON.DumpVariant(_localManifest);
                using (System.IO.FileStream fs  = System.IO.File.Create(Application.persistentDataPath + "/" + MANIFEST_SAVE_FILENAME)) 
                {
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs)) 
                    {
                        sw.WriteLine(json);
                    }
                }
            }
        }

        private void UpdateTimeOfLastCheck()
        {
            timeOfLastCheck = TimeProvider.Current.UtcNow;
            PlayerPrefs.SetString(LAST_CHECK_TIME_PREFS_KEY, ((DateTime)timeOfLastCheck).ToBinary().ToString());
        }

        private void UpdateManifestExpiry()
        {
            manifestExpiryTime = TimeProvider.Current.UtcNow.AddSeconds(MANIFEST_EXPIRY_PERIOD);
            PlayerPrefs.SetString(MANIFEST_EXPIRY_PREFS_KEY, manifestExpiryTime.ToBinary().ToString());
        }

        /// <summary>
        /// Reads manifest/expiryPeriod relative to the stored manifest object. It falls back to
        /// 604800 seconds when that value is absent or cannot be converted to long.
        /// </summary>
        private void UpdateValuesFromManifest(IManifest manifest)
        {
            MANIFEST_EXPIRY_PERIOD = manifest.GetValue<long>(MANIFEST_EXPIRY_PERIOD_DEFAULT, MANIFEST_MF_KEY, "expiryPeriod");
        }

        /// <summary>
        /// True once now reaches the expiry time. With the default window, that is one week after
        /// the last successful check, or after the first load when no expiry was saved.
        /// </summary>
        public bool HasManifestExpiryElapsed()
        {
            return (DateTime.Compare(TimeProvider.Current.UtcNow, manifestExpiryTime) >= 0);
        }
    }

    [Serializable]
    [CreateAssetMenu(menuName = "Managers/DarkMatter/GameService", fileName = "GameService")]
    public class GameServiceNode : HiveDrone
    {
        [NonSerialized]
        protected float m_Progress;

        [NonSerialized]
        protected GameServiceConfiguration m_Config;

        [NonSerialized]
        protected bool m_WaitingForSync = true;

        public GameServiceNode() { }

        /// <summary>
        /// Clears the three singletons, so the next run builds fresh instances.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            m_Progress = 0f;
            Usertypes.Reset();
            Manifest.Reset();
            GameService.Reset();
        }

        /// <summary>
        /// GameService comes first, then Manifest, which loads the cached manifest from PlayerPrefs
        /// and disk.
        /// </summary>
        public override void PreInitialize()
        {
            GameService.Instance.PreInitialize();
            Manifest.Instance.PreInitialize();
        }

        /// <summary>
        /// Builds the service configuration, starts GameService initialization and yields until its
        /// promise settles either way. A failure is logged, not rethrown, so progress still reaches
        /// 1.
        /// </summary>
        public override System.Collections.IEnumerator ProcessNode(bool isRetrying)
        {
            m_Progress = 0f;
            m_WaitingForSync = true;
            m_Config = new GameServiceConfiguration(
                DarkMatter.Instance.gameID,
				"YOUR_GAME_KEY",
				"http://api-staging.gameserver.example",
				"YOUR_CLIENT_SECRET",
				"YOUR_CLIENT_ID",
				new string[]{ "0.5", "1.0", "3.0" } // Avaliable SDKs
			);
            GameService.Instance.Initialize(m_Config as GameServiceConfiguration).Catch(initError =>
            {
                DarkMatterError error = initError as DarkMatterError;

                LogService.LogError(error.Message);
                m_WaitingForSync = false;
            }).Done(rsp =>
            {
                m_WaitingForSync = false;
            });

            // WaitWhile re-checks the flag each frame, and both promise callbacks clear it.
            yield return new WaitWhile( () => m_WaitingForSync );

            m_Progress = 1f;

            yield return null;
        }

        public override float processProgress { get { return m_Progress; } }
        /// <summary>
        /// DarkMatterNode is the only type listed as a dependency of this node.
        /// </summary>
        public override Type[] typeDependencies { get { return new Type[] { typeof(DarkMatterNode) }; } }
    }
}
