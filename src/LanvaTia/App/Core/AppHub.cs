/*
 * Runs the app's startup and scene flow, with each step reporting completion as a PlayMaker event
 * through AppHubEventGenerator for the FSM graph to react to. The steps are loading localization,
 * loading the built-in asset bundles, bootstrapping through the hive and loading contexts.
 * Contexts are additive scenes: LoadContext unloads the current one and loads the next, the new
 * scene reports back through ContextInitialized, and ContextLoaded then notifies the context, the
 * game systems and the FSM. m_LastBootTime is set at init, at boot completion and on each silent
 * fetch, and decides whether resuming the app starts a background manifest and asset refresh. A
 * coroutine started in Start polls network reachability and reports the initial state and each
 * change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Jalnodor.Libraries.DarkMatter;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using LanvaTia.Util;
using LanvaTia.App.Core.ScreenManagement;
using LanvaTia.App.Localization;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Bootstrapping;

using Zenject;

namespace LanvaTia.App.Core
{
    public class AppHub : MonoBehaviour
    {
        #region Serilaize Fields
        [SerializeField]
        private UIScreenManager m_UIScreenManager;

        [SerializeField]
        private List<ContextData> m_ContextDataList;

        [SerializeField]
        private List<GlobalWindowData> m_GlobalWindowDataList;

        /// <summary>
        /// LoadInitialContext loads this context, and LoadContext reads its sceneName at once, so
        /// it must be assigned.
        /// </summary>
        [SerializeField]
        private ContextData m_InitialContext;

        /// <summary>
        /// Presented by ShowLoadingScreen and handed to each context as its LoadingScreen
        /// component; ContextInitialized passes null instead when this is unassigned.
        /// </summary>
        [SerializeField]
        private Widget.UIWindow m_LoadingScreenWindow;

        [SerializeField]
        private Widget.UIWindow m_ErrorDialogWindow;
        #endregion // Serialize Fields

        #region Inject Fields
        [Inject]
        private AppHubEventGenerator m_AppHubEventGenerator;

        [SerializeField]
        [Inject]
        private readonly ZenjectSceneLoader m_SceneLoader = null;

        [Inject]
        private Logger m_Logger;

        [Inject]
        private HiveManager m_HiveManager;

        [Inject]
        private GlobalWindowManager m_GlobalWindowManager;

        [Inject]
        private DiContainer m_DIContainer;

        [Inject]
        private GameSystemManager m_GameSystemManager;

        [Inject]
        private LocalizationManager _localizationManager;

        [Inject]
        private Manifest _manifest;

        [Inject]
        private AssetManager _assetManager;

        [Inject]
        private GameData _gameData;

        [Inject]
        private GameEventManager _eventManager;

        [Inject]
        private AppConfig m_AppConfig;

        [Inject]
        private AnalyticManager _analytic;
        #endregion // Inject Fields

        #region Private Fields
        /// <summary>
        /// Set only when the loaded scene calls ContextInitialized, so it stays null between
        /// LoadContext and that call, while m_CurrentContextData is set as soon as loading starts.
        /// </summary>
        private Context m_CurrentContext = null;

        private ContextData m_CurrentContextData = null;

        /// <summary>
        /// Holds the showLoadingScreen flag of the most recent LoadContext call.
        /// </summary>
        private bool m_ShowLoadScreen;

        /// <summary>
        /// Filled only by ShowLoadingScreen; until then OnProcessProgressUpdate drops hive
        /// progress.
        /// </summary>
        private LoadingScreen m_LoadingScreen;

        /// <summary>
        /// A DateTimeExtension.TimeSinceEpoch reading taken in Initialize, in
        /// OnBootstrappingComplete and at the start of SilentFetchData; IsNeedFetchNewData measures
        /// elapsed time from it.
        /// </summary>
        private double m_LastBootTime;

        /// <summary>
        /// Held from ShowErrorDialog until the retry click; a later ShowErrorDialog replaces it.
        /// </summary>
        private ErrorDialogRetryDelegate m_ErrorDialogRetryDelegate = null;

        #endregion // Private Fields

        #region Public Properties
        public List<ContextData> contextDataList
        {
            get { return m_ContextDataList; }
        }

        public ContextData currentApplicationScreenData
        {
            get { return m_CurrentContextData; }
        }

        public Context currentApplicationScreen
        {
            get { return m_CurrentContext; }
        }

        #endregion // Public Properties

        #region Unity Methods
        #endregion // Unity Methods

        #region MonoBehaviour
        void Start()
        {
            TrackConnection();
        }
        #endregion // MonoBehaviour

        #region Internet

        /// <summary>
        /// Builds the two reporting callbacks and hands them to the polling coroutine. Each sends
        /// the same event id to the game event manager plus a matching analytics event, and they
        /// differ only in the label text.
        /// </summary>
        private void TrackConnection()
        {
            // checking analytic
            Action<bool> OnInitConnection = (bool has) =>
            {
                if (has)
                {
                    _eventManager.Track(1483911489, "initial online");
                   _analytic.SendAnalyticsEvent("cst", "initial online", string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    _eventManager.Track(1483911489, "initial offline");
                    _analytic.SendAnalyticsEvent("cst", "initial offline", string.Empty, string.Empty, string.Empty);
                }
            };

            // detect switch connection
            Action<bool> OnChanged = (bool has) =>
            {
                if (has)
                {
                    _eventManager.Track(1483911489, "switch online");
                    _analytic.SendAnalyticsEvent("cst", "switch online", string.Empty, string.Empty, string.Empty);
                }
                else
                {
                    _eventManager.Track(1483911489, "switch offline");
                    _analytic.SendAnalyticsEvent("cst", "switch offline", string.Empty, string.Empty, string.Empty);
                }
            };

            StartCoroutine(CheckConnection(OnInitConnection, OnChanged));
        }

        /// <summary>
        /// Waits 1 second (2 x 0.5), reports the first reading through onInit, then every 2 seconds
        /// compares against the last reading and calls onChanged only when it flips. For example,
        /// online, online, offline produces a single onChanged(false). Any reachability other than
        /// NotReachable counts as online, and the loop has no exit of its own.
        /// </summary>
        IEnumerator CheckConnection(Action<bool> onInit, Action<bool> onChanged)
        {
            const float waittime = 2f;

            //start check when finished loading
            yield return new WaitForSeconds(waittime * .5f);

            //init status
            bool laststatus = (Application.internetReachability != NetworkReachability.NotReachable);

            if (onInit != null)
            {
                onInit(laststatus);
            }

            while (true)
            {
                yield return new WaitForSeconds(waittime);

                bool current = (Application.internetReachability != NetworkReachability.NotReachable);

                if (laststatus != current)
                {
                    laststatus = current;

                    if (onChanged != null)
                    {
                        onChanged(current);
                    }
                }
            }
        }



        #endregion    

        #region Events

        #region Booting

        /// <summary>
        /// Clears the FSM's DEBUG flag and starts the freshness clock, so a resume before
        /// bootstrapping completes is measured from here, then tells the FSM initialization is
        /// done.
        /// </summary>
        private void Initialize()
        {
            GetComponent<PlayMakerFSM>().FsmVariables.GetFsmBool("DEBUG").Value = false;

            m_LastBootTime = DateTimeExtension.TimeSinceEpoch();

            m_AppHubEventGenerator.InitializationComplete();
        }

        /// <summary>
        /// Unity sends this on pause and on resume. The FSM hears about it first, and on resume a
        /// silent refresh starts only if IsNeedFetchNewData reports the data as expired.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus)
            {
                m_AppHubEventGenerator.ApplicationPause();
            }
            else
            {
                m_AppHubEventGenerator.ApplicationResume();
                if (IsNeedFetchNewData()) SilentFetchData();
            }
        }

        public void StartLoadLocalizationData()
        {
            StartCoroutine(LoadLocalizationData());
        }

        /// <summary>
        /// When the StreamingAssets path is a URL (it contains "://"), File APIs cannot read it, so
        /// WWW fetches it and the coroutine yields until the download finishes. Otherwise the file
        /// is read synchronously.
        /// </summary>
        IEnumerator LoadLocalizationData()
        {
            string filePath = Path.Combine(Application.streamingAssetsPath, "DefaultLocalizationData.json");
            string content;
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                content = www.text;
            }
            else
            {
                content = File.ReadAllText(filePath);
            }

            LocalizationData localizationData = TinyJSON.JSON.Load(content).Make<LocalizationData>();
            LoadLocalLocalization(localizationData);
        }

        /// <summary>
        /// The local file has the server format, so it is wrapped as server data. The language URLs
        /// are rewritten in place through AppConfig.FormatString, which also changes the passed-in
        /// localizationData because the list is shared.
        /// </summary>
        public void LoadLocalLocalization(LocalizationData localizationData)
        {
            LocalizationServerData serverData = new LocalizationServerData();
            serverData.languages = localizationData.languages;  //The file format of local data is the same as server data so just copy reference here

            for(int i = 0; i < serverData.languages.Count; i++)
            {
                serverData.languages[i].url = m_AppConfig.FormatString(serverData.languages[i].url);
            }

            // Subscribed before LoadFromLocalOrDefault runs so completion is caught even if it
            // happens inside that call. OnLoadLocalLocalizationDone removes the subscription
            // again, so handlers do not pile up across repeated loads.
            _localizationManager.OnLoadLocalDone += OnLoadLocalLocalizationDone;
            _localizationManager.SetServerData(serverData);
            _localizationManager.LoadFromLocalOrDefault();
        }

        void OnLoadLocalLocalizationDone()
        {
            _localizationManager.OnLoadLocalDone -= OnLoadLocalLocalizationDone;
            m_AppHubEventGenerator.LocalizationLoaded();
        }

        /// <summary>
        /// Loads the built-in bundles from StreamingAssets on the first launch of a new version and
        /// from local storage otherwise. Completion reaches the FSM through
        /// OnLoadBuiltInAssetBundlesDone.
        /// </summary>
        public void LoadBuiltInAssetBundles()
        {
            _assetManager.OnLoadBuiltInDone += OnLoadBuiltInAssetBundlesDone;

            // The first launch data is loading from streaming asset
            if (BootstrapLoaderState.IsFirstLaunchNewVersion())
            {
                StartCoroutine(_assetManager.LoadBuiltInAssetBundles(AssetManager.AssetLoadPriority.Streaming));
            }
            else
            {
                StartCoroutine(_assetManager.LoadBuiltInAssetBundles(AssetManager.AssetLoadPriority.Local));
            }
        }

        private void OnLoadBuiltInAssetBundlesDone()
        {
            m_AppHubEventGenerator.BuiltInAssetBundleLoaded();
        }

        /// <summary>
        /// Only subscribes to the hive's completion and progress events and does not start the hive
        /// itself. Without a HiveManager nothing is subscribed, and BootComplete is never raised
        /// from here.
        /// </summary>
        public void BeginBootstrapping()
        {
            if(m_HiveManager != null)
            {
                m_Logger.LogMessage("Bootstrap process beginning.");

                m_HiveManager.onInitializationComplete += OnBootstrappingComplete;
                m_HiveManager.onProcessProgressUpdated += OnProcessProgressUpdate;
            }
        }

        #endregion // Booting

        #region Rebooting

        public void PrepareRebootScenes()
        {
            StartCoroutine(_assetManager.ReloadBuitinAssetBundles());
        }

        /// <summary>
        /// Re-subscribes the handlers that OnBootstrappingComplete removed and asks the hive to
        /// rerun its queue, so a second completion again reaches BootComplete.
        /// </summary>
        public void RebootBootstraping()
        {
            if (m_HiveManager != null)
            {
                m_HiveManager.onInitializationComplete += OnBootstrappingComplete;
                m_HiveManager.onProcessProgressUpdated += OnProcessProgressUpdate;
                m_HiveManager.RetryQueue(true);
            }
        }

        #endregion //Rebooting

        private void OnProcessProgressUpdate(float progress)
        {
            if(m_LoadingScreen != null)
                m_LoadingScreen.UpdateProgress(progress);
        }

        public void LoadInitialContext()
        {
            LoadContext(m_InitialContext);
        }

        /// <summary>
        /// Unsubscribing first keeps the handlers from stacking when RebootBootstraping subscribes
        /// them again. Resetting the boot time makes the data-expiry check count from a completed
        /// boot.
        /// </summary>
        private void OnBootstrappingComplete()
        {
            m_HiveManager.onInitializationComplete -= OnBootstrappingComplete;
            m_HiveManager.onProcessProgressUpdated -= OnProcessProgressUpdate;
            m_Logger.LogMessage("Bootstrap process complete.");
            _eventManager.Track((int)AnalyticEventId.InitialBoot);

            m_LastBootTime = DateTimeExtension.TimeSinceEpoch();

            m_AppHubEventGenerator.BootComplete();
        }

        #region Dialog

        /// <summary>
        /// Each call adds one retry listener, and ErrorDialogRetried clears them all, so a retry
        /// click leaves no listener behind for the next dialog.
        /// </summary>
        public void ShowErrorDialog(string errorMessage, ErrorDialogRetryDelegate retryDelegate)
        {
            m_ErrorDialogRetryDelegate = retryDelegate;

            m_ErrorDialogWindow.GetComponent<ErrorDialog>().errorText.text = errorMessage;
            m_ErrorDialogWindow.GetComponent<ErrorDialog>().retryButton.onClick.AddListener(() => ErrorDialogRetried());

            m_UIScreenManager.PresentWindow(m_ErrorDialogWindow);
        }

        /// <summary>
        /// Clears the listeners and closes the window before running the stored retry callback;
        /// with a null delegate the dialog only closes.
        /// </summary>
        public void ErrorDialogRetried()
        {
            m_ErrorDialogWindow.GetComponent<ErrorDialog>().retryButton.onClick.RemoveAllListeners();
            m_ErrorDialogWindow.Remove();

            if (m_ErrorDialogRetryDelegate != null)
            {
                m_ErrorDialogRetryDelegate();
            }
        }

        #endregion // Dialog
    
        #endregion // Events

        #region DebugConsole
        private void ShowDebugConsole()
        {
            if (Input.deviceOrientation == DeviceOrientation.FaceDown)
            {
            }
        }

        #endregion //DebugConsole

        /// <summary>
        /// Multiplies expireDataTime by 60 and compares the time since m_LastBootTime against the
        /// result. For example, an expireDataTime of 15 gives 900, so a gap of 900 or more returns
        /// true. An expireDataTime of 0 makes every check true.
        /// </summary>
        public bool IsNeedFetchNewData()
        {
            double intervalSecond = _gameData.GetGlobalData<BootstrapConfig>().expireDataTime * 60;
            double timeNow = DateTimeExtension.TimeSinceEpoch();

            return ((timeNow - m_LastBootTime) >= intervalSecond);
        }

        /// <summary>
        /// Marks both loaders as not done in the cached loader state, then starts the manifest
        /// check and the asset update without either waiting on the other. Each completion handler
        /// records its own isDone and haveNewData. The boot time is reset at once, so resumes
        /// inside the expiry window do not start another fetch while this one runs.
        /// </summary>
        public void SilentFetchData()
        {
            BootstrapLoaderState loaderState = BootstrapLoaderState.GetFromCache(_gameData);
            loaderState.assetLoaderState.Reset();
            loaderState.manifestLoaderState.Reset();

            _assetManager.OnLoadFromServerDone += OnAssetLoadFromServerDone;
            _manifest.CheckForUpdate().Done((response) => OnManifestLoadFromServerDone(response.success));

            _assetManager.CheckAndUpdateFromServer();

            m_LastBootTime = DateTimeExtension.TimeSinceEpoch();
        }

        /// <summary>
        /// Receives response.success as manifestChanged and stores it as haveNewData.
        /// </summary>
        private void OnManifestLoadFromServerDone(bool manifestChanged)
        {
            BootstrapLoaderState loaderState = BootstrapLoaderState.GetFromCache(_gameData);
            loaderState.manifestLoaderState.isDone = true;
            loaderState.manifestLoaderState.haveNewData = manifestChanged;

            _eventManager.Track((int)AnalyticEventId.ManifestSilentFetchComplete);
        }

        /// <summary>
        /// Unsubscribes itself because every SilentFetchData subscribes again. Only
        /// isNewAssetBundle is recorded; isSuccess is not stored.
        /// </summary>
        private void OnAssetLoadFromServerDone(bool isSuccess, bool isNewAssetBundle)
        {
            _assetManager.OnLoadFromServerDone -= OnAssetLoadFromServerDone;
            BootstrapLoaderState loaderState = BootstrapLoaderState.GetFromCache(_gameData);
            loaderState.assetLoaderState.isDone = true;
            loaderState.assetLoaderState.haveNewData = isNewAssetBundle;

            _eventManager.Track((int)AnalyticEventId.AssetSilentFetchComplete);
        }

        #region UIScreenManagement

        #region LoadingScreen

        /// <summary>
        /// Caches the LoadingScreen component so OnProcessProgressUpdate can forward hive progress
        /// to it, then presents the window.
        /// </summary>
        private void ShowLoadingScreen()
        {
            m_LoadingScreen = m_LoadingScreenWindow.GetComponent<LoadingScreen>();
            m_UIScreenManager.PresentWindow(m_LoadingScreenWindow);
        }
        #endregion // LoadingScreen

        #region WindowManagement
        public void LoadGlobalWindows()
        {
            m_GlobalWindowManager.LoadGlobalWindows(m_GlobalWindowDataList);
        }
        #endregion // WindowManagement

        #region Application Screen Management

        #region Loading
        /// <summary>
        /// The switch event is built before UnloadedCurrentContext because that call nulls
        /// m_CurrentContextData and the old name would be lost. No switch event is tracked for the
        /// first context. The new scene loads additively as a child container, and its Context is
        /// expected to call ContextInitialized.
        /// </summary>
        public void LoadContext(ContextData anApplicationScreenData, bool showLoadingScreen = false)
        {
            if (m_CurrentContextData != null)
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param["old_context"] = m_CurrentContextData.contextName;
                param["new_context"] = anApplicationScreenData.contextName;
                _eventManager.Track((int)AnalyticEventId.ContextSwitch, param);
            }

            UnloadedCurrentContext();

            m_SceneLoader.LoadSceneAdditive(anApplicationScreenData.sceneName, LoadSceneContainerMode.Child);
            m_CurrentContextData = anApplicationScreenData;

            // The FSM is told a loader is needed only when requested; otherwise no loading event
            // is raised here.
            m_ShowLoadScreen = showLoadingScreen;

            if (m_ShowLoadScreen)
            {
                m_AppHubEventGenerator.ContextRequiresLoader();
            }
        }
        #endregion //Loading

        #region Unloading

        /// <summary>
        /// Waits for the end of the current frame before starting the async unload. The scene name
        /// is passed in because the caller clears m_CurrentContextData right after scheduling this.
        /// </summary>
        IEnumerator UnloadSceneAtEndOfFrameYeild(string sceneName)
        {
            yield return new WaitForEndOfFrame();
            SceneManager.UnloadSceneAsync(sceneName);
        }

        /// <summary>
        /// Tells the game systems, then the context, that it is unloading, schedules the scene
        /// unload and clears both current fields. Nothing happens while no Context has registered
        /// through ContextInitialized.
        /// </summary>
        private void UnloadedCurrentContext()
        {
            if (m_CurrentContext != null)
            {

                m_GameSystemManager.OnContextUnloaded(m_CurrentContext);
                m_CurrentContext.OnContextUnloaded();

                if (m_CurrentContextData != null)
                {
                    IEnumerator unloadCoroutine = UnloadSceneAtEndOfFrameYeild(m_CurrentContextData.sceneName);
                    StartCoroutine(unloadCoroutine);
                }

                m_CurrentContextData = null;
                m_CurrentContext = null;
            }
        }

        #endregion //Unloading

        /// <summary>
        /// Called when the loaded scene's Context is ready. It receives the loading screen
        /// component, or null when no loading window is assigned, and ContextLoaded as the callback
        /// for when it has finished loading.
        /// </summary>
        public void ContextInitialized(Context context)
        {
            m_CurrentContext = context;
            m_CurrentContext.OnContextInitialize(m_LoadingScreenWindow != null ? m_LoadingScreenWindow.GetComponent<LoadingScreen>() : null, ContextLoaded);
        }

        /// <summary>
        /// Notifies the context first, then the game system manager, then the FSM.
        /// </summary>
        private void ContextLoaded()
        {
            m_CurrentContext.OnContextLoaded();
            m_GameSystemManager.OnContextLoaded(m_CurrentContext);
            m_AppHubEventGenerator.ContextLoaded();
        }
        #endregion // Application Screen Management

        #endregion //UIScreenManagement

        #region Scene Data Management

        /// <summary>
        /// Empties the serialized lists in place. Afterwards both scene lookups return null and
        /// LoadGlobalWindows receives an empty list.
        /// </summary>
        public void ClearScreenDataList()
        {
            m_ContextDataList.Clear();
            m_GlobalWindowDataList.Clear();
        }

        public void BuildScreenDataLists(AppConfig appConfig)
        {
        }

        /// <summary>
        /// Returns the first non-null entry whose GetScene equals the scene, or null when none
        /// matches; GetWindowSceneDataForScene does the same over the global window list.
        /// </summary>
        public ContextData GetApplicationContextDataForScene(Scene scene)
        {
            foreach (ContextData data in contextDataList)
            {
                if (data != null)
                {
                    if (data.GetScene() == scene)
                    {
                        return data;
                    }
                }
            }

            return null;
        }

        public GlobalWindowData GetWindowSceneDataForScene(Scene scene)
        {
            foreach (GlobalWindowData data in m_GlobalWindowDataList)
            {
                if (data != null)
                {
                    if (data.GetScene() == scene)
                    {
                        return data;
                    }
                }
            }

            return null;
        }
        #endregion //Scene Data Management

    }
}
