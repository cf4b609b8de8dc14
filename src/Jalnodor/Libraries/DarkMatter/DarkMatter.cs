/*
 * Holds the SDK's single shared state: player, user and device identifiers cached from PlayerPrefs
 * or native utilities, game settings and tokens set by Initialize, and the analytics hook that
 * error logging reports through. The static Instance builds the object on first access, and Reset
 * drops it so the next access starts from defaults; values stored in PlayerPrefs survive and are
 * reloaded lazily. Initialize must run before gameToken or gameVersion hold values. It needs a
 * HiveManager instance, and it ends by calling the Android plugin's init with the game ID and the
 * chosen token.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Jalnodor.Libraries.DarkMatter
{
    public class CR : MonoBehaviour
    {
    }

    /// <summary>
    /// Dark matter. SDK for monetization, analytics and other related services.
    /// </summary>
    public class DarkMatter : IDarkMatter
    {

        #region Constants

        public const string DARKMATTER_VERSION = "4.2.0.0";
        public const string SDK_VERSION = "DarkMatter::" + DARKMATTER_VERSION;

        /// <summary>
        /// Offline unique ID, originate at install time and stored within players app data.
        /// </summary>
        public const string PREFSKEY_MAGMICID = "Jalnodor.Libraries.DarkMatter.Analytics.JalnodorID";

        // deprecated key, migrated on first access.
        public const string OLD_PREFSKEY_MAGMICID = "Jalnodor.Libraries.Magic.Analytics.JalnodorID";

        /// <summary>
        /// For games which server allows for player account storage, this key will be the server UDID.
        /// </summary>
        public const string PREFSKEY_USERID = "Jalnodor.Libraries.UserID";

        /// <summary>
        /// The stored value is the string form of a bool, "True" or "False", written by the
        /// sendAnalytics setter.
        /// </summary>
        public const string PREFSKEY_SEND_ALANLYTICS = "Jalnodor.Libraries.SendAnalytics";

        #endregion

        #region Public Members AS IDarkMatter

        /// <summary>
        /// Set to true only as the last step of the five-argument Initialize, so it stays false if
        /// the Hive check throws or the native init fails.
        /// </summary>
        public bool initialized { get; private set; }

        public IPush _pushService;

        public List<string> sdkVersions { get { return _sdkVersions; } }
        /// <summary>
        /// Initialize appends SDK_VERSION on every call, so calling it twice lists that version
        /// twice.
        /// </summary>
        private List<string> _sdkVersions = new List<string>();

        public IAnalyticsTracker analytics { get; set; }

        #endregion

        #region Dependencies

        /// <summary>
        /// The userID setter uses this to move the push token to the new user; while it is null,
        /// user changes are only saved locally.
        /// </summary>
        public void setPushService(IPush pushService)
        {
            _pushService = pushService;
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Singleton access through Dark Matter Instance
        /// </summary>
        private DarkMatter()
        {
        }
        #endregion

        #region Instance Management

        static DarkMatter _instance = null;

        public static DarkMatter Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DarkMatter();
                }
                return _instance;
            }
        }

        public static void Reset()
        {
            _instance = null;
        }

        #endregion

        /// <summary>
        /// Makes the lookup below run at most once per instance, even when it finds nothing and
        /// _jalnodorID stays empty.
        /// </summary>
        private bool _checkedCachedMID = false;

        /// <summary>
        /// offline ID access
        /// </summary>
        string _jalnodorID;
        public string jalnodorID
        {
            get
            {
                // Checks in this order: the current key, then the deprecated key, then the native
                // utility. A value from the native utility is cached here but not written to
                // PlayerPrefs.
                if (string.IsNullOrEmpty(_jalnodorID) && !_checkedCachedMID)
                {
                    _checkedCachedMID = true;
                    if (PlayerPrefs.HasKey(PREFSKEY_MAGMICID))
                    {
                        _jalnodorID = PlayerPrefs.GetString(PREFSKEY_MAGMICID);
                    }
                    else if (PlayerPrefs.HasKey(OLD_PREFSKEY_MAGMICID))
                    {
                        // Goes through the setter rather than the field, so the old value is saved
                        // under the new key and to native storage before the old key is deleted.
                        jalnodorID = PlayerPrefs.GetString(OLD_PREFSKEY_MAGMICID);

                        PlayerPrefs.DeleteKey(OLD_PREFSKEY_MAGMICID);
                    }
                    else
                    {
                        _jalnodorID = NativeUtilities.GetJalnodorID();
                    }
                }
                return _jalnodorID;
            }
            set
            {
                _jalnodorID = value;
                NativeUtilities.SaveJalnodorID(_jalnodorID);
                PlayerPrefs.SetString(PREFSKEY_MAGMICID, _jalnodorID);
            }
        }

        string _userID = string.Empty;
        public string userID
        {
            get
            {
                // While the cached value is empty, PlayerPrefs is read again on each access, so a
                // later SetString elsewhere is still picked up.
                if (string.IsNullOrEmpty(_userID) && PlayerPrefs.HasKey(PREFSKEY_USERID))
                {
                    _userID = PlayerPrefs.GetString(PREFSKEY_USERID);
                }
                return _userID;
            }
            set
            {
                // Read through the getter before overwriting, so the push service gets the
                // previous ID even when it was only in PlayerPrefs so far.
                string oldUserID = userID;
                _userID = value;
                PlayerPrefs.SetString(PREFSKEY_USERID, _userID);

                if (_pushService != null)
                {
                    _pushService.updateTokenForUser(_userID, oldUserID).Done();
                }
            }
        }

        /// <summary>
        /// Cached string form of the flag. Empty means it has not been loaded from PlayerPrefs yet.
        /// </summary>
        private string _sendAnalytics
        {
            get;
            set;
        }

        public bool sendAnalytics
        {
            get
            {
                if (string.IsNullOrEmpty(_sendAnalytics))
                {
                    if (PlayerPrefs.HasKey(PREFSKEY_SEND_ALANLYTICS))
                    {
                        _sendAnalytics = PlayerPrefs.GetString(PREFSKEY_SEND_ALANLYTICS);
                    }
                    else
                    {
                        // When no key exists, the setter stores "False", so the first read also
                        // creates the key.
                        sendAnalytics = false;
                    }
                }
                // bool.ToString gives "True", so any other stored text reads as false.
                return _sendAnalytics == true.ToString();
            }
            set
            {
                _sendAnalytics = value.ToString();
                PlayerPrefs.SetString(PREFSKEY_SEND_ALANLYTICS, _sendAnalytics);
            }
        }



        string _deviceID;

        public string deviceID
        {
            get
            {
                if (string.IsNullOrEmpty(_deviceID))
                {
                    // If the native call returns empty, it is called again on the next access.
                    _deviceID = NativeUtilities.GetDeviceID();
                }
                return _deviceID;
            }
        }

        string _gameVersion;

        public string gameVersion
        {
            get { return _gameVersion; }
        }

        public string platformID
        {
            get;
            set;
        }


        public string gameID { get; set; }

        public string gameSecret
        {
            get;
            set;
        }

        public string gameKey
        {
            get;
            set;
        }

        public bool isDebugBuild
        {
            get;
            private set;
        }

        private string _devToken;
        private string _prodToken;

        public string gameToken
        {
            get
            {
                // isDebugBuild is false until Initialize sets it, so before that this returns
                // _prodToken, which is still null.
                return (isDebugBuild) ? _devToken : _prodToken;
            }
        }

        #region Init

        /// <summary>
        /// Initialize this Pre-Init methdo for for DarkMatter
        /// </summary>
        public void PreInitialize()
        {
            // register DarkMatter generic errors
            DarkMatterErrorService.Instance.registerErrors(DarkMatterError._dmErrors);
        }

        /// <summary>
        /// initlizes DarkMatter and its services. Use the Dev and Prod Token from the DarkMatter Dashboardr
        /// </summary>
        /// <param name="gameID">Game ID.</param>
        /// <param name="devToken">Development Token.</param>
        /// <param name="prodToken">Production Token.</param>
        public void Initialize(string gameID, string devToken, string prodToken)
        {
            // Reads HiveManager.instance.bundleVersion as an argument, before the overload below
            // checks that instance for null.
            Initialize(
                gameID,
                devToken,
                prodToken,
                Nucleus.Hive.HiveManager.instance.bundleVersion,
                Debug.isDebugBuild
                );
        }

        /// <summary>
        /// Initialize the specified gameID and token and manual set the game Version and set if its a debug or production app. Use the Dev and Prod Token from the DarkMatter Dashboardr
        /// </summary>
        /// <param name="gameID">Game ID.</param>
        /// <param name="devToken">Development Token.</param>
        /// <param name="prodToken">Production Token.</param>
        /// <param name="gameVersion">Game Version.</param>
        /// <param name="isDebug">If set to <c>true</c> is debug else isProduction.</param>
        public void Initialize(string gameID, string devToken, string prodToken, string gameVersion, bool isDebug)
        {
            if (Nucleus.Hive.HiveManager.instance == null)
            {
                // Building the error also sends it through LogDarkMatterError, which sends nothing
                // while analytics is unset.
                throw DarkMatterErrorService.Instance.error(DarkMatterErrorCode.MissingHiveInstance.ToString());
            }

            Instance.gameID = gameID;
            _devToken = devToken;
            _prodToken = prodToken;
            _gameVersion = gameVersion;
            isDebugBuild = isDebug;

            AddSDKVersion(SDK_VERSION);

            // Overwrites any stored choice, so analytics sending ends up on only for debug
            // initializations.
            sendAnalytics = isDebug;

            // The token is chosen by the isDebug argument, but the flag passed is Unity's own
            // Debug.isDebugBuild. With isDebug false on a development build, the plugin gets the
            // production token with the debug flag true.
            _DarkMatter_Bridge_Init(Instance.gameID, Instance.gameToken, (UnityEngine.Debug.isDebugBuild));

            initialized = true;
        }

        #endregion

        public void AddSDKVersion(string sdkver)
        {
            sdkVersions.Add(sdkver);
        }

        public void LogDarkMatterError(string errorKey, DarkMatterError error)
        {
            // Sends nothing unless analytics is set, sending is enabled and the key is not empty.
            // The error's message is used when present, otherwise "undefined", under the event
            // name "_dmerror".
            if (analytics != null && sendAnalytics && string.IsNullOrEmpty(errorKey) == false)
            {
                analytics.SendAnalyticsEvent("_dmerror", string.Empty, string.Empty, string.Empty, errorKey, new string[] { ((error != null) && string.IsNullOrEmpty(error.Message) == false) ? error.Message : "undefined" });
            }
        }

        public void LogDarkMatterError(string eventName, string errorKey, params string[] customParameters)
        {
            // Unlike the overload above, the caller picks the event name, and custom parameters
            // are passed unchanged.
            if (analytics != null && sendAnalytics && string.IsNullOrEmpty(eventName) == false && string.IsNullOrEmpty(errorKey) == false)
            {
                analytics.SendAnalyticsEvent(eventName, string.Empty, string.Empty, string.Empty, errorKey, customParameters);
            }
        }

        #region Native Bridges

        static void _DarkMatter_Bridge_Init(string gameID, string gameToken, bool isDebug)
        {
            // The using block disposes the Java class handle after the static init call returns.
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.jalnodor.darkmatter.DarkMatterUnityPlugin"))
            {
                pluginClass.CallStatic("init", gameID, gameToken, isDebug);
            }
        }

        #endregion
    }
}
