using UnityEngine;
using System.Collections.Generic;

using RSG;
using BestHTTP;

using Jalnodor.Libraries.DarkMatter;


namespace Jalnodor.Libraries.DarkMatter
{
    /// <summary>
    /// Process-wide singleton. Dependencies arrive through Initialize, so every member that uses
    /// _manifest, _darkMatter or _profileManager assumes a successful Initialize has already run.
    /// </summary>
    public class UserService : IUserService
    {
        private IManifest _manifest;
        private IDarkMatter _darkMatter;
        private IUserServiceProfileManager _profileManager;

        /// <summary>
        /// Set during Initialize from userService.sendAnalytics in the manifest, with false passed
        /// as the fallback.
        /// </summary>
        private bool sendAnalytics;

        /// <summary>
        /// The user token is a unique token used to identify the current logged in user.
        /// This token is typically used as an auth token for the backend to verify the
        /// identity of a client to provide user specific interaction, i.e. fetching and
        /// saving user data.
        /// </summary>
        private string _userToken;

        /// <summary>
        /// If set to true, this will cause the local user data to be generated based on the configuration
        /// settings in the manifest. This will be set externally anytime a user profile is created.
        /// </summary>
        private bool _newUser;
        
        #region singleton
        private static UserService _instance = null;
        /// <summary>
        /// Private so instances are only created through Instance.
        /// </summary>
        private UserService() { }

        /**
         * Provides access to an instance of the UserService.
         * @name Jalnodor.Libraries.DarkMatter.UserService.Instance
         *
         * @example
         * Jalnodor.Libraries.DarkMatter.UserService.Instance.someApiName(...)
         *
         * @returns {Jalnodor.Libraries.DarkMatter.UserService} An instance of the UserService.
         */
        public static UserService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UserService();
                }

                return _instance;
            }
        }

        /**
         * Deletes the current instance, resetting the UserService. By calling this, one must also
         * call Initialize() afterwards to reconfigure the UserService.
         * @name Jalnodor.Libraries.DarkMatter.UserService.Reset
         *
         * @example
         * Jalnodor.Libraries.DarkMatter.UserService.Reset()
         *
         * @returns {void}
         */
        public static void Reset()
        {
            // Only drops the static reference. Code still holding the old instance keeps using it.
            // The next Instance starts with no dependencies, no cached token and _newUser false.
            // The token reloads from PlayerPrefs on first read.
            _instance = null;
        }
        #endregion singleton

        #region interface methods

        /**
         * Performs any early configuration that needs to be done before the service is allowed to itialize. This
         * includes any provided error code that this service will use with the DarkMatterErrorService.
         * @name Jalnodor.Libraries.DarkMatter.UserService.PreInitialize
         *
         * @returns {void}
         */
        public void PreInitialize()
        {
            // Setup any service specific errors to the DarkMatterError Service
            DarkMatterErrorService.Instance.registerErrors(UserServiceError._usErrors);
        }

        /**
         * Contains the logic needed to initialize the user service with all it's dependencies.
         * @name Jalnodor.Libraries.DarkMatter.UserService.Initialize
         *
         * @returns {RSG.IPromise} Returns a promise that must be resolved in order for the service to
         *  initialize properly with all it's dependencies.
         */
        public IPromise<Response> Initialize()
        {
            // Uses the global singletons. The overload below takes each dependency explicitly, so
            // callers can pass other implementations.
            return Initialize(Manifest.Instance, DarkMatter.Instance, UserServiceProfileManager.Instance, NetworkManager.Instance, GameService.Instance);
        }

        /**
         * Contains the logic needed to initialize the user service with all it's dependencies.
         * @name Jalnodor.Libraries.DarkMatter.UserService.Initialize
         *
         * @param {Jalnodor.Libraries.DarkMatter.IManifest} manifest - An instance of the manifest dependency.
         * @param {Jalnodor.Libraries.DarkMatter.IDarkMatter} darkMatter - An instance of the darkmatter dependency.
         * @param {Jalnodor.Libraries.DarkMatter.IUserServiceProfileManager} profileManager - An instance of the user service
         *  profile manager dependency.
         * @param {Jalnodor.Libraries.DarkMatter.INetworkManager} networkManager - An instance of the network dependency.
         * @param {Jalnodor.Libraries.DarkMatter.IGameService} gameService - An instance of the game service dependency.
         *
         * @returns {RSG.IPromise} Returns a promise that must be resolved in order for the service to
         *  initialize properly with all it's dependencies.
         */
        public IPromise<Response> Initialize(
            IManifest manifest,
            IDarkMatter darkMatter,
            IUserServiceProfileManager profileManager,
            INetworkManager networkManager,
            IGameService gameService)
        {
            // Both checks run before any field is assigned, so a rejected call keeps whatever
            // dependencies were stored earlier.
            if(manifest == null || darkMatter == null || profileManager == null || networkManager == null || gameService == null)
            {
                return Promise<Response>.Rejected(
                    DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.DependenciesNull.ToString(), UserServiceAnalyticsKeys.NAME_INIT)
                );
            }

            // Make sure the required dependencies have been initialized by the caller.
            if(!manifest.initialized || !gameService.initialized)
            {
                return Promise<Response>.Rejected(
                    DarkMatterErrorService.Instance.errorWithEvent(DarkMatterErrorCode.DependenciesUninitialized.ToString(), UserServiceAnalyticsKeys.NAME_INIT)
                );
            }

            _manifest = manifest;
            _darkMatter = darkMatter;
            _profileManager = profileManager;

            sendAnalytics = _manifest.GetValue<bool>(false, UserServiceManifestKeys.SERVICE, UserServiceManifestKeys.SEND_ANALYTICS);

            // Copy the flag before clearing it so the lambda below sees the value at call time.
            // The flag is one-shot: a later Initialize loads from the server unless newUser is set
            // again.
            bool newUser = _newUser;

            // Reset the local user data flag to it's original setting.
            _newUser = false;

            // Local user setup starts only after the profile manager resolves. networkManager and
            // gameService are handed to the profile manager and are not stored here.
            IPromise<Response> initPromise = _profileManager.Initialize(_manifest, _darkMatter, this, UserServiceDataModel.Instance, networkManager, gameService)
                .Then<Response>(res => {
                    return InitializeLocalUser(newUser);
                })
                .Catch(error => {
                    DarkMatterError e = DarkMatterErrorService.Instance.error(error);
                });

            return initPromise;
        }

        /**
         * Initializes the local user profile, either by resetting the user profile to default values or by loading the given user's
         * existing profile from the server.
         * @name Jalnodor.Libraries.DarkMatter.UserService.InitializeLocalUser
         *
         * @param {bool} resetToDefaults - If true, the local profile will be set to the user profiles initial values. If false, the
         * profile will be loaded from the server.
         *
         * @returns {RSG.IPromise} Returns a promise that must be resolved in order for the local user profile to
         *  initialize properly.
         */
        public IPromise<Response> InitializeLocalUser(bool resetToDefaults)
        {
            // Both branches need a logged-in user id. Without one, this rejects with
            // INVALID_USER_ID (3012) before calling the profile manager.
            if(string.IsNullOrEmpty(_darkMatter.userID))
            {
                return Promise<Response>.Rejected(
                    DarkMatterErrorService.Instance.errorWithEvent(UserServiceErrorCode.INVALID_USER_ID.ToString(), UserServiceAnalyticsKeys.NAME_INIT_USER)
                );
            }

            // Wrapper so the caller always receives a fresh empty Response, whatever the profile
            // manager's own promise yields.
            Promise<Response> userInit = new Promise<Response>();

            if(resetToDefaults)
            {
                // New players get the configured starting values written for them.
                _profileManager.initializeNewLocalUserProfile()
                    .Catch(error => {
                        DarkMatterError e = DarkMatterErrorService.Instance.error(error);
                        userInit.Reject(e);
                    })
                    .Done(rsp => {
                        userInit.Resolve(new Response());
                    });
            }
            else
            {
                // Existing players are loaded through the standard onLoad fetch queue.
                _profileManager.getUserData(_darkMatter.userID, true, UserServiceStandardFetchKeys.ON_LOAD)
                    .Catch(error => {
                        DarkMatterError e = DarkMatterErrorService.Instance.error(error);
                        userInit.Reject(e);
                    })
                    .Done(rsp => {
                        userInit.Resolve(new Response());
                    });
            }

            return userInit;
        }
        #endregion interface methods

        #region accessors

        /**
         * An internal accessor method to provide quick access to the current users token.
         * @name Jalnodor.Libraries.DarkMatter.UserService.userToken
         */
        public string userToken
        {
            get
            {
                // PlayerPrefs is read only while the cached token is null or empty, so an empty
                // value in memory falls back to the stored token on every read.
                if(string.IsNullOrEmpty(_userToken) && PlayerPrefs.HasKey(UserServicePlayerPrefKeys.USER_TOKEN))
                {
                    _userToken = PlayerPrefs.GetString(UserServicePlayerPrefKeys.USER_TOKEN);
                }

                return _userToken;
            }
            set
            {
                _userToken = value;

                // Stored in PlayerPrefs so the token outlives this instance, Reset() and app
                // restarts.
                PlayerPrefs.SetString(UserServicePlayerPrefKeys.USER_TOKEN, _userToken);
            }
        }

        /**
         * An external settor to notify other services or the application that this user is a new user.
         * Accordingly, one must call InitializeLocalUser() externally.
         * @name Jalnodor.Libraries.DarkMatter.UserService.newUser
         */
        public bool newUser
        {
            // Write-only. The next Initialize reads it once and then clears it.
            set
            {
                _newUser = value;
            }
        }
        #endregion accessors
    }

    /*
     * User Profile Service Error Codes and Model.
    */
    public class UserServiceError : DarkMatterError {

        #region vars
        /// <summary>
        /// Base of this service's error numbers; each entry adds its offset. For example,
        /// INVALID_USER_ID is 3000 + 12 = 3012. Offsets run 0 to 21, giving 3000–3021.
        /// </summary>
        public const int                                        USER_SERVICE_ERROR_RANGE            = 3000;
        /// <summary>
        /// Registered with DarkMatterErrorService by PreInitialize. Keys are enum member names, so
        /// renaming a member changes its lookup key.
        /// </summary>
        internal static Dictionary<string, ErrorData>           _usErrors = new Dictionary<string, ErrorData>{

            { UserServiceErrorCode.MANIFEST_ERROR.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 0, "Manifest library dependency is not yet initialized or the current manifest is null.")},
            
            { UserServiceErrorCode.INITIALIZE_DATA_MODEL.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 1, "Failed to initialize the user service data model, check to make sure the 'userService' node is present in the manifest.")},

            { UserServiceErrorCode.INITIALIZE_DATA_MODEL_BANK.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 2, "Failed to initialize the user service data model, check to make sure the 'userService.bankConfig node is valid.")},

            { UserServiceErrorCode.INITIALIZE_DATA_MODEL_STORAGE.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 3, "Failed to initialize the user service data model, check to make sure the 'userService.storgaeConfig node is valid.")},

            { UserServiceErrorCode.INITIALIZE_DATA_MODEL_FETCH.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 4, "Failed to initialize the user service data model, check to make sure the 'userService.fetchConfig node is valid.")},

            { UserServiceErrorCode.INITIALIZE_NEW_USER_FAILED.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 5, "There was an error attempting to initialize the new user data.")},

            { UserServiceErrorCode.INITIALIZE_NEW_USER_FAILED_NO_USERID.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 6, "A user must be logged in before there data can be initialized.")},
            
            { UserServiceErrorCode.SAVE_USER_PROFILE_FAILED.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 7, "Unable to save the users profile to the server.")},

            { UserServiceErrorCode.UNSUPPORTED_TYPE.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 8, "Unable to save the user profile because it contains an unsupported type.")},


            { UserServiceErrorCode.INVALID_FETCH_ID.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 9, "The fetch id is null or empty.")},

            { UserServiceErrorCode.FETCH_QUEUE_INVALID.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 10, "The fetch queue is null or empty.")},

            { UserServiceErrorCode.FETCH_ID_NOT_IN_MANIFEST.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 11, "The fetch id was not found in the manifest.")},


            { UserServiceErrorCode.INVALID_USER_ID.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 12, "The user id is null or empty.")},

            { UserServiceErrorCode.ADD_INVALID_USER.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 13, "Failed to add user because the profile or userid is null.")},

            { UserServiceErrorCode.ADD_USER_ALREADY_EXISTS.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 14, "Failed to add user because a user with the id already exists. Either remove the old user of set the force overwrite flag when adding")},

            { UserServiceErrorCode.MAX_USER_FETCH_COUNT.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 15, "The maximum number of concurrent user fetch operations.")},

            { UserServiceErrorCode.USER_PROFILE_NOT_FOUND.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 16, "User profile not found.")},


            { UserServiceErrorCode.INVALID_TYPE_ID.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 17, "Invalid inventory type.")},


            { UserServiceErrorCode.PROFILE_LOAD_SERVER_ERROR.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 18, "The server encountered an error while attempting to load a user.")},

            { UserServiceErrorCode.PROFILE_LOAD_INVALID_SERVER_RESPONSE.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 19, "The client received an invalid server response while attempting to load a user.")},


            { UserServiceErrorCode.PROFILE_SAVE_SERVER_ERROR.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 20, "The server encountered an error while attempting to save a user.")},

            { UserServiceErrorCode.PROFILE_SAVE_INVALID_SERVER_RESPONSE.ToString(),
              new ErrorData(UserServiceError.USER_SERVICE_ERROR_RANGE + 21, "The client received an invalid server response while attempting to save a user.")}

        };
        #endregion vars
    }
}
