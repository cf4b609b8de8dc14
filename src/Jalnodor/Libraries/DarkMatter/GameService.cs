/*
 * Runs the client side of the game service connection. It picks the server configuration,
 * identifies this install, logs users in as guest or through Facebook, logs them out, and signs
 * every request. PreInitialize registers the error table and reads stored credentials. Initialize
 * must then run before anything else: it stores the injected services, starts from the default
 * configuration, identifies, and swaps in the manifest's configuration, repeating that round once
 * if the signing settings changed. Install id, nonce and Facebook token live both in fields and in
 * PlayerPrefs, and the identify, login and logout flows update both. Each GameServiceRequest is
 * handed this service, and generateHeadersForRequest and getRequestBodyWithAuthValues build its
 * signed headers and add the user id.
 */
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using RSG;
using TinyJSON;
using Jalnodor.Libraries.DarkMatter.Nucleus;
using TimeProvider = Jalnodor.Libraries.DarkMatter.Nucleus.TimeProvider;
using BestHTTP;

namespace Jalnodor.Libraries.DarkMatter
{
    public class GameService : IGameService
    {
        public const string TAG = "GameService";

        /// <summary>
        /// Created in Initialize; turns configuration secrets into HMAC key bytes, including when
        /// updateConfigurationsFromManifest rebuilds HASHER.
        /// </summary>
        private System.Text.ASCIIEncoding ENCODER;
        /// <summary>
        /// Keyed with the active configuration's secret. It is created from the default config in
        /// Initialize and replaced only on a major manifest change, so signatures always follow the
        /// secret in use.
        /// </summary>
        private System.Security.Cryptography.HMACSHA256 HASHER;

        /// <summary>
        /// These injected services stay null until Initialize accepts them, which is why
        /// invalidateSession and invalidateInstall null-check them.
        /// </summary>
        private IDarkMatter _darkMatter;
        private IManifest _manifest;
        private IUserService _userService;
        private IUserServiceProfileManager _profileManager;
        private IUsertypes _usertypes;
        private INetworkManager _networkManager;
        /// <summary>
        /// Starts as a service holding only the default config and is replaced wholesale by the
        /// manifest's gameService node in updateConfigurationsFromManifest.
        /// </summary>
        private IGameServiceConfigurationService _configService;
        
        // We use the nonce on every request to the service. 
        private string nonce;

        // The maximum number of failed fetch requests allowed. If failed init attempts exceed this
        // number the initialize method will skip the manifest steps and run with the default configs as a backup.
        private const int MAX_FAILED_FETCH_REQUESTS = 1;
        /// <summary>
        /// The default configuration is stored and made active under this key; it is also the key
        /// reported when the default config itself is rejected.
        /// </summary>
        private const string defaultConfigKey = "default";
        /// <summary>
        /// Holds an empty string, not null, after loadCredentials finds nothing stored; identify
        /// overwrites it from the server's install id header.
        /// </summary>
        private string _installId;
        private string _facebookToken = string.Empty;
        
        /// <summary>
        /// Uninitialized until Initialize succeeds, then Guest or Facebook; logout drops it back to
        /// Uninitialized while it re-identifies.
        /// </summary>
        private GameServiceLoginStatus _loginStatus;

        /// <summary>
        /// Private so instances come only from Instance, or a fresh one after Reset.
        /// </summary>
        private GameService()
        {
        }

        // Whether or not the service has been initialized.
        public bool initialized { get; private set; }

        // The number of init attempts that failed. 
        public int failedInitAttempts { get; private set; }

        // Singleton access
        private static GameService _instance = null;

        public static GameService Instance
        {
            get
            {
                // Created on first access; after Reset the next access builds a new, uninitialized
                // instance.
                if ( _instance == null )
                {
                    _instance = new GameService();
                }
                
                return _instance;
            }
        }
        
        // Used for testing
        public static void Reset()
        {
            _instance = null;
        }
        
        public string installId
        {
            get 
            {
                return _installId;
            }
            set
            {
                // Accepted only while no install id is known. PreInitialize and Initialize load
                // any stored id first, so after an earlier run has stored one this throws
                // INSTALLID_ALREADY_SET. The value is written to PlayerPrefs but not explicitly
                // saved.
                if (string.IsNullOrEmpty(_installId))
                {
                    _installId = value;
                    PlayerPrefs.SetString("login:install_id", _installId);
                }
                else
                {
                    throw DarkMatterErrorService.Instance.error(GameServiceErrorCode.INSTALLID_ALREADY_SET.ToString());
                }
            }   
        }
        
        public string facebookToken
        {
            get
            {
                // Falls back to the stored token only when the field is empty, so a value set in
                // memory always wins.
                if (string.IsNullOrEmpty(_facebookToken))
                {
                    // go to playerprefs?
                    if (PlayerPrefs.HasKey("login:facebook_token"))
                    {
                        _facebookToken = PlayerPrefs.GetString("login:facebook_token");
                    }
                }
                return _facebookToken;
            }
            set 
            {
                // Saved immediately. Setting an empty value stores an empty string rather than
                // deleting the key, and hasLoginCredentials treats that the same as no token.
                _facebookToken = value;
                PlayerPrefs.SetString("login:facebook_token", _facebookToken);
                PlayerPrefs.Save();

            }   
        }

        public GameServiceLoginStatus loginStatus
        {
            get { return _loginStatus; }
        }

        // Preinitialize the library - setup error service and load the credentials from playerprefs
        public void PreInitialize()
        {
            // Registers the game service codes so later error(...) lookups by code name resolve to
            // the numbered entries in GameServiceError.
            DarkMatterErrorService.Instance.registerErrors(GameServiceError._gsErrors);

            loadCredentials();
        }
        
        /// <summary>
        /// Convenience overload that injects the library singletons.
        /// </summary>
        public IPromise<Response> Initialize(GameServiceConfiguration defaultConfig)
        {
            return Initialize(Manifest.Instance,
                DarkMatter.Instance,
                UserService.Instance,
                UserServiceProfileManager.Instance,
                Usertypes.Instance,
                NetworkManager.Instance,
                defaultConfig);
        }

        public IPromise<Response> Initialize(
            IManifest manifest,
            IDarkMatter darkMatter,
            IUserService userService,
            IUserServiceProfileManager profileManager,
            IUsertypes usertypes,
            INetworkManager networkManager,
            GameServiceConfiguration defaultConfig)
        {
            // Checked before anything is stored, so a bad default leaves the service uninitialized
            // and unchanged.
            if (defaultConfig == null || !defaultConfig.isValid())
            {
                return Promise<Response>.Rejected(DarkMatterErrorService.Instance.errorWithEvent(GameServiceErrorCode.DEFAULT_CONFIG_INVALID.ToString(),
                    "_gsinit",
                    failedInitAttempts.ToString(),
                    defaultConfigKey));
            }
            
            // Check for dependency injections
            if (manifest == null ||
                darkMatter == null ||
                userService == null ||
                profileManager == null ||
                usertypes == null ||
                networkManager == null)
            {
                return Promise<Response>.Rejected(DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.DependenciesNull.ToString(),
                    "_gsinit",
                    failedInitAttempts.ToString(),
                    getActiveConfigKey()));
            }

            // DarkMatter and Manifest are required  
            _darkMatter = darkMatter;
            _manifest = manifest;
            _userService = userService;
            _profileManager = profileManager;
            _usertypes = usertypes;
            _networkManager = networkManager;

            // Restores the failure count from earlier runs; updateConfigurationsFromManifest uses
            // it to decide whether an expired manifest is still applied.
            if (PlayerPrefs.HasKey("GameService:failed_init_attempts"))
            {
                failedInitAttempts = PlayerPrefs.GetInt("GameService:failed_init_attempts");
            }

            _manifest.Initialize(_darkMatter, _usertypes, _networkManager, this);
            
            var initPromise = new Promise<Response>();

            // Initialize the configuration service with the default config
            _configService = new GameServiceConfigurationService();
            // The default config already passed isValid above, so addConfiguration succeeds and
            // the default becomes the active configuration.
            _configService.addConfiguration(defaultConfigKey, defaultConfig);
            _configService.setActiveConfiguration(defaultConfigKey);

            // Configure signature hasher
            ENCODER = new ASCIIEncoding();
            // The first identify request is signed with the default secret until a manifest config
            // replaces the hasher.
            HASHER = new HMACSHA256(ENCODER.GetBytes(defaultConfig.secret));

            _loginStatus = GameServiceLoginStatus.Uninitialized;
            // Reloads install id, nonce and Facebook token in case PlayerPrefs changed since
            // PreInitialize.
            loadCredentials();
            
            // Set before the chain because identify refuses to run while initialized is false;
            // every failure path below sets it back to false.
            initialized = true;

            // First applies whatever manifest is already cached and ignores whether that changed
            // anything. It then identifies and checks for a newer manifest. A true result from
            // initializeConfiguration means the signing key, secret, url or skuid changed, so the
            // round runs once more with the new settings.
            updateConfigurationsFromManifest().Then(loadedConfig =>
            {
                // Manifest may have been updated above if it succeeded
                return initializeConfiguration();
            }).Then(newConfig =>
            {
                if (newConfig)
                {
                    // Perform another round of checking the configuration if something
                    // unusual happened when processing the manifest.
                    return initializeConfiguration();
                }
                else
                {
                    return Promise<bool>.Resolved(false);
                }
            }).Then(didChangeAgain =>
            {
                // Example: the fetched manifest carries a new secret, so the first round returns
                // true; the second round sees the same secret and returns false, and init
                // succeeds. A second true in a row rejects instead.
                if (didChangeAgain)
                {
                    initialized = false;

                    // Record this as a failed attempt because we've changed the config more than once.
                    updateFailedInitAttempts(failedInitAttempts + 1);
                    // The raised count is written only to PlayerPrefs, so the count reported here
                    // and the in-memory property stay at the old value until the next Initialize
                    // reads it back.
                    initPromise.Reject(DarkMatterErrorService.Instance.errorWithEvent(GameServiceErrorCode.CONFIGURATION_CHANGED_ISSUE.ToString(),
                        "_gsinit",
                        failedInitAttempts.ToString(),
                        getActiveConfigKey()));
                }
                else
                {
                    // A successful init clears the stored count, so the expired-manifest skip no
                    // longer applies on the next launch.
                    updateFailedInitAttempts(0);
                    // Facebook only when install id, nonce and Facebook token are all present.
                    _loginStatus = hasLoginCredentials() ? GameServiceLoginStatus.Facebook : GameServiceLoginStatus.Guest;
                    initPromise.Resolve(new Response());
                }
            }).Catch(error =>
            {
                // Reached by a rejection from identify, the manifest check, or an invalid manifest
                // configuration.
                initialized = false;
                
                // This is where we need to track failed init attempts.
                updateFailedInitAttempts(failedInitAttempts + 1);

                DarkMatterError dme = DarkMatterErrorService.Instance.error(error);
                initPromise.Reject(dme);
            }).Done();

            return initPromise;

        }


        // Initializes the core configuration used by DarkMatter by calling the endpoints.
        // Returns a boolean flag to indicate if the configuration has changed since the call end.
        // Manifest is considered required when initializing the configuration.
        private IPromise<bool> initializeConfiguration()
        {
            // Identifies first so the nonce, install id and user token are current before the
            // manifest is fetched; the resolved flag comes only from the final
            // updateConfigurationsFromManifest.
            return identify().Then(rspIdf => {  
                return _manifest.CheckForUpdate();
            }).Then(rspMan =>
            {
                return updateConfigurationsFromManifest();
            });
        }

        /// <summary>
        /// Makes no network call. The guest identity is whatever identify set up during Initialize,
        /// so this only checks initialization.
        /// </summary>
        public IPromise<Response> loginGuest()
        {
            if ( !initialized )
            {
                return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.Uninitialized.ToString(),
                    "_gslogin",
                    "guest"));
            }
            
            return Promise<Response>.Resolved(new Response());
        }

        public IPromise<Response> loginFacebook(string token = null, bool forceOverwrite = false, string guestId = null)
        {
            if ( !initialized )
            {
                return Promise<Response>.Rejected(DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.Uninitialized.ToString(),
                    "_gslogin",
                    "facebook"));
            }
            
            // A passed token replaces and persists the stored one; a null or empty argument reuses
            // the stored token, which resolveConflictFacebook relies on.
            if (!string.IsNullOrEmpty(token))
            {
                facebookToken = token;
            }

            if (string.IsNullOrEmpty(facebookToken))
            {
                return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent(GameServiceErrorCode.LOGIN_FACEBOOK_INVALID_TOKEN.ToString(),
                    "_gslogin",
                    "facebook"));
            }
            
            var body = new Dictionary<string, object>();
            body.Add(GameServiceRequestKeys.FACEBOOK_TOKEN, facebookToken);

            // The overwrite flag and target user id are sent only together; forceOverwrite without
            // a guestId sends a plain login.
            if (forceOverwrite && !string.IsNullOrEmpty(guestId))
            {
                body.Add(GameServiceRequestKeys.FACEBOOK_FORCEOVERWRITE, "true");
                body.Add(GameServiceRequestKeys.USER_ID, guestId);
            }
            
            var login = new Promise<Response>();

            // Authenticated POST, so the signature covers timestamp, nonce and the JSON body.
            var rq = new GameServiceRequest(HTTPMethods.Post, 
                _configService.getEndpointPath("login"),
                body,
                true, 
                _networkManager,
                this);
            
            rq.send().Then(res =>
            {
                // Assumes the response data holds the user token and user id as strings. The user
                // id becomes the DarkMatter user id for later requests.
                _userService.userToken = (string) res.data[GameServiceResponseKeys.USER_TOKEN];
                _darkMatter.userID = (string)res.data[GameServiceResponseKeys.USER_ID];

                return Promise.Resolved();
            }).Then(() =>
            {
                return _manifest.CheckForUpdate();
            }).Then(rspMan =>
            {
                return _userService.InitializeLocalUser(false);
            }).Catch(loginError =>
            {
                DarkMatterError gseError = DarkMatterErrorService.Instance.error(loginError);
                DarkMatterErrorCode code = (DarkMatterErrorCode) gseError.code;
                
                switch (code)
                {
                    // A merge conflict carrying both user ids is enriched with both profiles
                    // before rejecting, so the caller can present them and then call
                    // resolveConflictFacebook. Without both ids it is rejected unchanged.
                    case DarkMatterErrorCode.AccountMergeConflict:
                        if (gseError.data == null || !gseError.data.ContainsKey(GameServiceResponseKeys.USER_ID) || !gseError.data.ContainsKey(GameServiceResponseKeys.USER_CONNECTED_USER))
                        {
                            login.Reject(gseError);
                        }
                        else
                        {
                            string guest = gseError.data[GameServiceResponseKeys.USER_ID] as string;
                            string connected = gseError.data[GameServiceResponseKeys.USER_CONNECTED_USER] as string;
                            
                            // point darkmatter to the connected_user_id so we can get the other users' data
                            DarkMatter.Instance.userID = connected;

                            // Fetches the guest and connected profiles, with DarkMatter's user id
                            // already pointing at the connected account. Every outcome of this
                            // fetch rejects login.
                            _profileManager.getUserData(new List<string>() {guest, connected}, true, false, "onConflict").Then(
                            userDataRsp =>
                            {
                                if (userDataRsp != null)
                                {
                                    if (userDataRsp.ContainsKey(guest))
                                    {
                                        // Profiles are added under the conflict keys from
                                        // GameServiceRequestKeys; a missing entry is left out.
                                        gseError.data.Add(GameServiceRequestKeys.CONFLICT_ACCOUNT_GUEST, userDataRsp[guest]);
                                    }

                                    if (userDataRsp.ContainsKey(connected))
                                    {
                                        gseError.data.Add(GameServiceRequestKeys.CONFLICT_ACCOUNT_FACEBOOK, userDataRsp[connected]);
                                    }
                                }

                                login.Reject(gseError);
                            }).Catch(userDataError =>
                            {
                                // Swallow user data errors for now
                                login.Reject(gseError);
                            });

                        }

                        break;
                    default:
                        login.Reject(gseError);
                        break;
                }

                return;
            }).Done(rsp =>
            {
                // Runs only when the login, manifest check and local user setup all succeeded.
                _loginStatus = GameServiceLoginStatus.Facebook;
                login.Resolve(new Response());
            });

            return login;
        }

        public IPromise<Response> resolveConflictFacebook(string userId)
        {
            if ( !initialized )
            {
                return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.Uninitialized.ToString(),
                    "_gsconf"));
            }
            
            // During a conflict DarkMatter's user id was set to the connected account. Passing
            // that id logs in normally, while another id such as the guest forces an overwrite.
            // Example: current id "c", userId "g" sets forceOverwrite, and the body gains
            // force_overwrite and user_id "g".
            bool forceOverwrite = userId != DarkMatter.Instance.userID;

            // The empty token makes loginFacebook reuse the stored Facebook token.
            return loginFacebook(string.Empty, forceOverwrite, userId);
        }

        /// <summary>
        /// Calls the identify endpoint to refresh install id, nonce, user token and, for guests,
        /// user id, then persists them.
        /// </summary>
        private IPromise<Response> identify()
        {
            if ( !initialized )
            {
                return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.Uninitialized.ToString(),
                    "_gslogin",
                    "guest"));
            }

            var identifyPromise = new Promise<Response>();

            // Sent unauthenticated with an empty body, so its signature covers only the timestamp
            // and "{}"; a fresh install can identify before it has a nonce.
            var rq = new GameServiceRequest(HTTPMethods.Post, 
                _configService.getEndpointPath("identify"), 
                new Dictionary<string, object>(),
                false, 
                _networkManager,
                this);
            
            rq.send().Catch(error =>
            {
                DarkMatterError gse = DarkMatterErrorService.Instance.error(error);
                identifyPromise.Reject(gse);
            }).Done(rsp =>
            {
                // We got a failed response
                if (!rsp.success || 
                    rsp.data == null || 
                    rsp.headers == null || 
                    !rsp.data.ContainsKey(GameServiceResponseKeys.USER_ID) ||
                    !rsp.data.ContainsKey(GameServiceResponseKeys.USER_TOKEN) || 
                    !rsp.headers.ContainsKey(GameServiceHeaderKeys.NONCE) || 
                    !rsp.headers.ContainsKey(GameServiceHeaderKeys.INSTALL_ID))
                {
                    // Any missing field rejects without touching the stored credentials.
                    identifyPromise.Reject(DarkMatterErrorService.Instance.errorWithEvent(GameServiceErrorCode.FAILED_TO_IDENTIFY.ToString(),
                        "_gslogin",
                        "guest"));
                    
                    return;
                }
                
                // Checked before the install id is overwritten. An empty id marks this as the
                // first identify for the install, including the one after logout's
                // invalidateInstall.
                bool isNewInstall = string.IsNullOrEmpty(_installId);
                // Header values are lists; only the first value is used.
                _installId = rsp.headers[GameServiceHeaderKeys.INSTALL_ID][0];
                _userService.userToken = (string) rsp.data[GameServiceResponseKeys.USER_TOKEN];
                
                // If we have facebook creds then we should not overwrite the existing user_id.
                if (!hasLoginCredentials())
                {
                    _darkMatter.userID = (string)rsp.data[GameServiceResponseKeys.USER_ID];
                }
                
                // This nonce is included in the signature of every later authenticated request.
                nonce = rsp.headers[GameServiceHeaderKeys.NONCE][0];

                if (isNewInstall)
                {
                    _userService.newUser = true;
                }

                // Persists install id and nonce; the user token is not written here.
                saveCredentials();

                identifyPromise.Resolve(rsp);

            });
            
            return identifyPromise;
        }

        /// <summary>
        /// Ends the current user on the server, then rebuilds the client as a fresh guest install.
        /// </summary>
        public IPromise<Response> logout()
        {
            if ( !initialized )
            {
                return Promise<Response>.Rejected( DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.Uninitialized.ToString(),
                    "_gslogout"));
            }

            var body = new Dictionary<string, object>();
            // The token is read from the UserService singleton.
            body.Add("user_token", UserService.Instance.userToken);

            var logout = new Promise<Response>();

            // Uses a fixed path rather than an entry from the configuration service's endpoint
            // table.
            var rq = new GameServiceRequest(HTTPMethods.Post,
                "/users/logout",
                body,
                true, 
                _networkManager,
                this);
            
            rq.send().Then(rspLog =>
                {
                    // Clears install id, nonce, tokens and user id, so the following identify
                    // registers as a new install and marks the user as new.
                    invalidateInstall();
                    _loginStatus = GameServiceLoginStatus.Uninitialized;

                    return identify();
                })
                .Then(rspInit => {
                    return _manifest.CheckForUpdate();
                })
                .Then(rspIdf =>
                {
                    return _userService.InitializeLocalUser(true);
                })
                .Catch(error =>
                {
                    DarkMatterError gse = DarkMatterErrorService.Instance.error(error);
                    logout.Reject(gse);
                })
                .Done(rsp =>
                {
                    // Reached only if logout, identify, the manifest check and local user setup
                    // all succeeded.
                    _loginStatus = GameServiceLoginStatus.Guest;
                    logout.Resolve(new Response());
                });
            
            return logout;
        }

        private void processResponse(Response rsp)
        {
            if (rsp != null && rsp.data.ContainsKey(GameServiceResponseKeys.USER_TOKEN))
            {
                _userService.userToken = (string) rsp.data[GameServiceResponseKeys.USER_TOKEN];
            }
        }

        // Save the credentials to playerprefs (install_id, nonce)
        private void saveCredentials()
        {
            // User information
            PlayerPrefs.SetString("login:install_id", installId);
            
            // An empty nonce is never saved, so it cannot overwrite a stored one.
            if (!string.IsNullOrEmpty(nonce))
            {
                PlayerPrefs.SetString("login:nonce", nonce);
            }

            PlayerPrefs.Save();
        }

        // Load the credentials from playerprefs (install_id, nonce)
        private void loadCredentials()
        {
            // Missing keys become empty strings, not null, so later IsNullOrEmpty checks treat
            // absent and empty alike.
            if (PlayerPrefs.HasKey("login:install_id"))
            {
                _installId = PlayerPrefs.GetString("login:install_id");
            }
            else
            {
                _installId = string.Empty;
            }

            if (PlayerPrefs.HasKey("login:nonce"))
            {
                nonce = PlayerPrefs.GetString("login:nonce");
            }
            else
            {
                nonce = string.Empty;
            }

            if (PlayerPrefs.HasKey("login:facebook_token"))
            {
                // Goes through the facebookToken setter, so the value is written back to
                // PlayerPrefs and saved on every load.
                facebookToken = PlayerPrefs.GetString("login:facebook_token");
            }
            else
            {
                facebookToken = string.Empty;
            }
        }

       /// <summary>
       /// Ends the user session but keeps the install id and Facebook token, so a later identify
       /// reuses the same install.
       /// </summary>
       public void invalidateSession()
        {
            nonce = null;
            if (_userService != null) 
            {
                _userService.userToken = string.Empty;
            }

            PlayerPrefs.DeleteKey("login:user_token");
            PlayerPrefs.DeleteKey("login:nonce");
            
            if (_darkMatter != null) 
            {
                _darkMatter.userID = string.Empty;
            }
            
            PlayerPrefs.Save();
        }
        
        /// <summary>
        /// Full reset of this install. Clearing facebookToken through the setter stores an empty
        /// token, so hasLoginCredentials turns false and the next identify sets the user id again.
        /// </summary>
        public void invalidateInstall()
        {
            nonce = null;
            if (_userService != null) 
            {
                _userService.userToken = string.Empty;
            }

            _installId = string.Empty;

            facebookToken = string.Empty;

            PlayerPrefs.DeleteKey("login:user_token");
            PlayerPrefs.DeleteKey("login:nonce");
            PlayerPrefs.DeleteKey("login:install_id");
            
            if (_darkMatter != null)
            {
                _darkMatter.userID = string.Empty;
            }
            
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Builds the headers for one request, including an HMAC signature over text chosen by
        /// method and auth flag.
        /// </summary>
        public Dictionary<string, string> generateHeadersForRequest(GameServiceRequest request){
            Dictionary<string, string> headers = new Dictionary<string, string> ();
            
            // Header Timestamp 
            string timestamp = DateTimeEx.ToUTCUnixTimestamp(TimeProvider.Current.UtcNow).ToString();
            
            // Takes the timestamp, nonce (if not login), and body to make the string to hash with HMAC. Also has a GET request (for Login)
            string signatureData = string.Empty;
            
            // Turn the body into a string that the backend understands
            String requestBody = JSON.Dump(request.body);

            // this will just authenticate every request that is a post, might need to change this later
            if (request.type == HTTPMethods.Post) 
            {
                if (request.auth)
                {
                    var nonceString = !string.IsNullOrEmpty(nonce) ? nonce : string.Empty;
                    headers.Add (GameServiceHeaderKeys.NONCE, nonce);
                    // Example: timestamp 123 and nonce "n1" sign the text 123, then n1, then the
                    // dumped body JSON.
                    signatureData = timestamp + nonceString + requestBody;
                }
                else
                {
                    // Unauthenticated POSTs sign the literal "{}" whatever body they carry;
                    // identify sends an empty dictionary to match.
                    signatureData = timestamp + "{}";
                }
            } 
            else 
            {
                // Non-POST requests sign only the timestamp.
                signatureData = timestamp;
            }

            // After a manifest update this is the manifest's active entry, so the key header and
            // the signing secret come from the same configuration.
            var config = _configService.getActiveConfiguration();
            
            var auth = generateSignatureHash(signatureData);
            
            // Headers
            headers.Add (GameServiceHeaderKeys.KEY, config.key);
            headers.Add (GameServiceHeaderKeys.SIGNATURE, auth);
            headers.Add (GameServiceHeaderKeys.TIMESTAMP, timestamp);
            headers.Add (GameServiceHeaderKeys.BUILD_ID, _darkMatter.gameVersion);
            
            headers.Add (GameServiceHeaderKeys.DEVICE_PLATFORM, Application.platform.ToString());
            headers.Add (GameServiceHeaderKeys.DEVICE_MODEL, SystemInfo.deviceModel);
            headers.Add (GameServiceHeaderKeys.DEVICE_OS, SystemInfo.operatingSystem);
            headers.Add (GameServiceHeaderKeys.APP_NAME, Application.productName);
            headers.Add (GameServiceHeaderKeys.APP_VERSION, _darkMatter.gameVersion);
            headers.Add (GameServiceHeaderKeys.APP_BUILD_VERSION, NativeUtilities.GetBundleVersion());

            // Omitted until an install id is known, as on the very first identify.
            if (!string.IsNullOrEmpty(installId))
            {
                headers.Add (GameServiceHeaderKeys.INSTALL_ID, installId);
            }

            return headers;
        }

        // Generates the HMAC signature hash of the given string
        public string generateSignatureHash(string body)
        {
            // HMAC-SHA256 over the ASCII bytes, keyed with the active secret; the 32-byte result
            // becomes 64 lowercase hex characters.
            var hash = HASHER.ComputeHash(Encoding.ASCII.GetBytes(body));
            return BytesToHex( hash, false );
        }

        // Used in the above function
        private string BytesToHex (byte[] bytes, bool upperCase)
        {
            // Two characters per byte; for example, byte 0x0A becomes "0a" with lowercase, "0A"
            // with uppercase.
            StringBuilder result = new StringBuilder (bytes.Length * 2);

            for (int i = 0; i < bytes.Length; i++)
                result.Append (bytes [i].ToString (upperCase ? "X2" : "x2"));

            return result.ToString ();
        }

        public bool hasLoginCredentials()
        {
            var credentials = true;

            // Counts as logged in through Facebook only if install id, nonce and Facebook token
            // are all non-empty.
            if (string.IsNullOrEmpty(installId) || 
                string.IsNullOrEmpty(nonce) ||
                string.IsNullOrEmpty(facebookToken))
            {
                credentials = false;
            }

            return credentials;
        }

        public Dictionary<string, object> getRequestBodyWithAuthValues(GameServiceRequest request)
        {
            // Get user id and token to use with each call
            if (request.type == HTTPMethods.Post && request.body != null)
            {
                // copyBody refers to request.body itself, so the user id is added to the request's
                // own dictionary.
                var copyBody = request.body;

                // A user_id already set by the caller, such as the guest id in a forced overwrite,
                // is kept.
                if (!copyBody.ContainsKey(GameServiceRequestKeys.USER_ID) && !string.IsNullOrEmpty(_darkMatter.userID))
                {
                    copyBody.Add(GameServiceRequestKeys.USER_ID, _darkMatter.userID);
                }

                return copyBody;
            }

            // Non-POST requests and requests with a null body get null.
            return null;
        }

        public GameServiceConfiguration getActiveConfig()
        {
            // Null before Initialize has created the configuration service.
            if (_configService != null)
            {
                return _configService.getActiveConfiguration();    
            }
            
            return null;
        }

        public string getActiveConfigKey()
        {
            if (_configService != null)
            {
                return _configService.activeConfigKey;
            }
            
            return null;
        }

        public Dictionary<string, GameServiceConfiguration> getAllConfig()
        {
            // Unlike the getters above, this throws when the service is not initialized.
            if (!initialized)
            {
                DarkMatterError err = DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.Uninitialized.ToString(),
                    "_gsconfige");

                throw err;
            }

            return _configService.allConfigurations;
        }

        public IGameServiceConfigurationService getConfigService()
        {
            return _configService;
        }

        /// <summary>
        /// Applies the manifest's gameService node. It resolves true only when the signing key,
        /// secret, url or skuid changed, which tells Initialize to run another identify round.
        /// </summary>
        private IPromise<bool> updateConfigurationsFromManifest()
        {
            // no manifest or never loaded
            if (_manifest == null || !_manifest.hasManifest)
            {
                return Promise<bool>.Resolved(false);
            }
            
            // manifest has expired (only want to try and update if the manifest is new.)
            if (_manifest.HasManifestExpiryElapsed() && failedInitAttempts >= MAX_FAILED_FETCH_REQUESTS)
            {
                return Promise<bool>.Resolved(false);
            }

            // Defaults to false when the manifest has no sendAnalytics value.
            _darkMatter.sendAnalytics = _manifest.GetValue<bool>(false, "gameService", "sendAnalytics");
            
            // Get the game service node
            GameServiceConfigurationService manifestConfig = _manifest.GetValue<GameServiceConfigurationService>(null, "gameService");
            
            // Check for a non-null and valid configuration setup.
            if (manifestConfig == null)
            {
                // A missing gameService node is only logged; resolving false keeps the current
                // configuration.
                Debug.LogError(" --- here 1");
                LogService.LogError(DarkMatterErrorService.Instance.error(GameServiceErrorCode.MANIFEST_INVALID.ToString()));
                
                return Promise<bool>.Resolved(false);
            }

            // If theres something wrong with the updates, fall back on old settings.
            GameServiceConfiguration manifestActiveConfig = manifestConfig.getActiveConfiguration();
            if (manifestActiveConfig == null || !manifestActiveConfig.isValid())
            {
                Debug.LogError("--- here 2");
                // This rejection reaches Initialize's Catch, which counts it as a failed attempt,
                // so a later launch with an expired manifest skips it.
                return Promise<bool>.Rejected(DarkMatterErrorService.Instance.errorWithEvent(GameServiceErrorCode.MANIFEST_INVALID.ToString(),
                    "_gsconfige"));
            }

            // Determine whether this is a config change that rewrites the method of generating the signature.
            GameServiceConfiguration currentConfig = _configService != null ? _configService.getActiveConfiguration() : null;
            // Decides whether the signing settings change. With no current configuration any valid
            // manifest entry counts as a change; otherwise the two entries are compared field by
            // field.
            bool isConfigMajorChange = false;
            
            // This should never happen.
            if (currentConfig == null && manifestActiveConfig == null)
            {
                // We don't do anything in this case because somehow things are not configured correctly.
            }
            // The last configuration is null but the new configuration is valid. This should never
            // happen because if the default config is not valid on initialize we break.
            else if (currentConfig == null && manifestActiveConfig != null && manifestActiveConfig.isValid())
            {
                isConfigMajorChange = true;
            }
            // The current configuration is valid and the manifest configuration is invalid.
            else if (currentConfig != null && (manifestActiveConfig == null || !manifestActiveConfig.isValid()))
            {
                // Do nothing because the current configuration is better.
            }
            else
            {
                // Compares skuid, url, secret and key; gameId and retries do not count.
                isConfigMajorChange = currentConfig.isMajorConfigurationChange(manifestActiveConfig);
            }
            
            // Update the signature hasher because the major change flag is true.
            if (isConfigMajorChange)
            {
                // Configure signature hasher
                HASHER = new HMACSHA256(ENCODER.GetBytes(manifestActiveConfig.secret));
            }

            // Update the remaining configurations.
            _configService = manifestConfig;

            // The manifest's service replaces the current one even on a minor change, so its
            // endpoints and other configurations take effect; the flag reports only whether
            // signing changed.
            return Promise<bool>.Resolved(isConfigMajorChange);
        }
        
        // Updates the counter index for the failed init attempts which are tracked in playerprefs.
        private void updateFailedInitAttempts(int attempts)
        {
            // Only PlayerPrefs is written; the failedInitAttempts property is refreshed from it at
            // the next Initialize.
            PlayerPrefs.SetInt("GameService:failed_init_attempts", attempts);
        }
    }
}
