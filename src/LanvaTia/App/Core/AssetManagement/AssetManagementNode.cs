/*
 * Bootstrapping step that loads asset bundles once GameDataLoadingNode has run. ProcessNode
 * subscribes to AssetManager's local and server completion events, records start times and sends
 * start analytics events, builds a loader on first use, and then yields the loader's own
 * ProcessNode. Progress is read from that loader. The completion handlers send the matching
 * completion events with durations measured from Time.time.
 */
using UnityEngine;
using System;
using System.Collections;
using Hearts.UI.GenericDialog;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using LanvaTia.App.AssetManagement;

namespace LanvaTia.App.Core.AssetManagement
{   
    [Serializable]
    [CreateAssetMenu(menuName = "Managers/Bootstrapping/AssetManagementNode",fileName = "AssetManagementNode")]
    public class AssetManagementNode : HiveDrone
    {
        [Zenject.Inject]
        private AssetManager             _assetManager;

        [Zenject.Inject]
        private GameData                _gameData;

        [Zenject.Inject]
        private AppConfig               _appConfig;

        [Zenject.Inject]
        private DialogManager           _dialogManager;

        [Zenject.Inject]
        private LocalizationManager     _localizationManager;

        [Zenject.Inject]
        private GameEventManager        _eventManager;

        [Zenject.Inject]
        private ResourceLoader          _resourceLoader;

        [Zenject.Inject]
        private AnalyticManager _analytic;

        private float startLoadTime;
        private float startDownTime;

        private IBootstrapLoader    _loader;

        public override float processWeight
        {
            get { return 10f; }
        }

        public override void PreInitialize()
        {
        }

        public override IEnumerator ProcessNode(bool isRetry)
        {
            //initialize variables
            _assetManager.OnLoadFromLocalDone += OnLoadFromLocalDone;
            _assetManager.OnLoadFromServerDone += OnLoadFromServerDone;

            // Both start times are taken here, so each duration runs from the start of this pass
            // of ProcessNode to the matching AssetManager event.
            LoadStart();
            DownloadStart();

            LazyCreateLoader();

            // On a retry, resource packs and downloadable asset bundles are unloaded first, so the
            // loader starts from nothing loaded.
            if (isRetry) {
                _resourceLoader.UnloadAllResourcePack();
                _assetManager.UnloadAllAssetBundles();
            }

            yield return _loader.ProcessNode();
        }

        private void LazyCreateLoader()
        {
            // The loader is chosen once; retries and Reset reuse the same instance.
            if (_loader != null)
                return;

            bool isFirstLaunchNewVersion = BootstrapLoaderState.IsFirstLaunchNewVersion();
            BootstrapConfig config = _gameData.GetGlobalData<BootstrapConfig>();

            // The async loader is used only when the bootstrap config exists, asks for async
            // loading and this is not the first launch of a new version; every other case,
            // including a missing config, gets the sync loader.
            if (config!=null && config.assetBundleLoadingType == BootstrapLoadingType.Async && !isFirstLaunchNewVersion) {
                // StartCoroutine is passed so the loader can run its coroutines on this node.
                _loader = new AssetLoaderAsync(_assetManager, _gameData, _appConfig, _dialogManager, _localizationManager, _eventManager, StartCoroutine);
            }
            else {
                _loader = new AssetLoaderSync(_assetManager, _gameData, _appConfig, _dialogManager, _localizationManager, _eventManager, StartCoroutine);
            }

            _loader.OnInitialize();
        }

        public override float processProgress
        {
            // Reports 0 until ProcessNode has created the loader.
            get { return _loader != null ? _loader.GetProgress() : 0f;  }
        }

        public override Type[] typeDependencies
        {
            get { return new Type[] { typeof(GameDataLoadingNode) }; }
        }

        void OnLoadFromLocalDone(bool isSuccess)
        {
            // The completion event is sent whether or not the local load succeeded.
            LoadCompleted();
        }

        void OnLoadFromServerDone(bool isSuccess, bool isNewAssetBundle)
        {
            // Only the success flag is reported; whether new bundles were downloaded is not.
            DownloadCompleted(isSuccess);
        }

        public override void Reset()
        {
            base.Reset();

            // Clears the loader's progress but keeps the loader itself.
            if (_loader != null)
                _loader.ResetProgress();
        }

        void LoadStart()
        {
            startLoadTime = Time.time;

            _analytic.SendAnalyticsEvent(
                "lost",
                "AssetManagementNode",
                string.Empty,
                string.Empty,
                string.Empty);
        }

        void LoadCompleted()
        {
            // Elapsed seconds since LoadStart by Time.time, sent as the event's last argument.
            float duration = Time.time - startLoadTime;

            _analytic.SendAnalyticsEvent(
                "loco",
                "AssetManagementNode",
                string.Empty,
                string.Empty,
                string.Empty,
                duration);
        }

        void DownloadStart()
        {
            startDownTime = Time.time;

            _analytic.SendAnalyticsEvent(
                "dost",
                "AssetManagementNode",
                string.Empty,
                string.Empty,
                string.Empty);
        }

        void DownloadCompleted(bool isSuccess)
        {
            float duration = Time.time - startDownTime;

            _analytic.SendAnalyticsEvent(
                "doco",
                "AssetManagementNode",
                string.Empty,
                string.Empty,
                isSuccess,
                duration);
        }
    }
}
