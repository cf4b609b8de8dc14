/*
 * Brings asset bundles up during bootstrap by always updating from the server first and only then
 * loading bundles from local storage, blocking until that local load succeeds. A finished server
 * download, successful or not, starts the local load. A failed local load shows an error dialog
 * whose retry downloads the failed bundles again, which runs the same chain once more. ProcessNode
 * subscribes the AssetManager events, waits, records the loader state and then unsubscribes them.
 * Reported progress weights the download at 70% and the local load at 30%.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Hearts.UI.GenericDialog;
using UnityEngine;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;

namespace LanvaTia.App.Core.AssetManagement
{
    public class AssetLoaderSync : IBootstrapLoader
    {
        const float DOWNLOAD_AB_WEIGHT = 0.7f;
        const float LOAD_AB_WEIGHT = 0.3f;
        float _downloadProgress;
        float _loadLocalProgress;

        private bool _isWaitingForSync;
        private int _numRetry;

        private AssetManager _assetManager;
        private GameData _gameData;
        private AppConfig _appConfig;
        private DialogManager _dialogManager;
        private LocalizationManager _localizationManager;
        private GameEventManager _eventManager;
        private Func<IEnumerator, Coroutine> _coroutine;
        public AssetLoaderSync(AssetManager assetManager, GameData gameData, AppConfig appConfig,
            DialogManager dialogManager,
            LocalizationManager localizationManager, GameEventManager eventManager, Func<IEnumerator, Coroutine> coroutine)
        {
            _assetManager = assetManager;
            _gameData = gameData;
            _appConfig = appConfig;
            _dialogManager = dialogManager;
            _localizationManager = localizationManager;
            _eventManager = eventManager;
            _coroutine = coroutine;
        }

        public void OnInitialize()
        {

        }

        public IEnumerator ProcessNode()
        {
            _assetManager.OnLoadFromLocalDone += OnLoadFromLocalDone;
            _assetManager.OnLoadFromServerDone += OnLoadFromServerDone;
            _assetManager.OnDownloadProgress += OnDownloadProgress;
            _assetManager.OnLoadLocalProgress += OnLoadLocalProgress;
            // Both progress parts start at zero, so GetProgress returns 0 at the start of each
            // run.
            ResetProgress();

            _isWaitingForSync = true;

            var data = _gameData.GetGlobalData<AssetManagementData>();
            _assetManager.SetupConfig(_appConfig.FormatString(data.url), data.activeVariants.ToArray());

            _assetManager.LoadLocalBundleManifest();
            _assetManager.CheckAndUpdateFromServer();

            // Only a successful local load in OnLoadFromLocalDone lowers this flag.
            yield return new WaitWhile(() => _isWaitingForSync);
            var loaderState = BootstrapLoaderState.GetFromCache(_gameData);
            loaderState.assetLoaderState.isDone = true;
            loaderState.assetLoaderState.haveNewData = false; // This loader always sync from server, no new data;

            _eventManager.Track(-108213044, null);

            _assetManager.OnLoadFromLocalDone -= OnLoadFromLocalDone;
            _assetManager.OnLoadFromServerDone -= OnLoadFromServerDone;
            _assetManager.OnDownloadProgress -= OnDownloadProgress;
            _assetManager.OnLoadLocalProgress -= OnLoadLocalProgress;
            // Both parts are set to 1, so GetProgress returns 0.7 + 0.3 = 1 once loading is
            // finished.
            _downloadProgress = _loadLocalProgress = 1;
        }

        void OnLoadFromServerDone(bool isSuccess, bool isNewAssetBundle)
        {
            // The success flag is not checked, so the local load runs even after a failed
            // download, and a local failure then leads to the error dialog.
            _coroutine(_assetManager.LoadAssetFromLocal(true));
        }

        void OnLoadFromLocalDone(bool isSuccess)
        {
            if (isSuccess)
            {
                _isWaitingForSync = false;
            }
            else
            {
                _coroutine(showDialogError());
            }
        }

        void OnDownloadProgress(float progress)
        {
            _downloadProgress = progress;
        }

        void OnLoadLocalProgress(float progress)
        {
            _loadLocalProgress = progress;
        }

        IEnumerator showDialogError()
        {
            yield return new WaitForSeconds(1.0f);

            string title =
                _localizationManager.GetString(486674859);
            string errorMessage =
                _localizationManager.GetString(-1463984528);
            string buttonLabel = _localizationManager.GetString(-1310018874);
            _dialogManager.ShowErrorDialog(title, errorMessage, OnRetry, buttonLabel);
        }

        void OnRetry()
        {
            _numRetry = 0;
            // The wait stays engaged while the retried download and the local load that follows it
            // run.
            _isWaitingForSync = true;
            _assetManager.RetryDownloadFailedBundle();
        }

        public float GetProgress()
        {
            // Example: download 0.5 and local 0 give 0.35, while download 1 and local 0.5 give
            // 0.85.
            return _downloadProgress * DOWNLOAD_AB_WEIGHT + _loadLocalProgress * LOAD_AB_WEIGHT;
        }

        public void ResetProgress()
        {
            _downloadProgress = _loadLocalProgress = 0;
        }
    }
}
