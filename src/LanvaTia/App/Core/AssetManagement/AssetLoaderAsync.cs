/*
 * Brings asset bundles up during bootstrap by loading them from local storage first and then
 * starting a server update, holding bootstrap back only when the local load failed. AssetManager
 * events drive the flow: the local-done handler records whether local bundles are usable, and the
 * server-done handler either releases the wait, retries, or shows an error dialog. ProcessNode
 * must run first, since it subscribes the handlers and resets the shared flags and retry counter.
 * When local bundles loaded, bootstrap continues while the server check goes on in the background.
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
    public class AssetLoaderAsync : IBootstrapLoader
    {
        float _progress;

        bool _isLoadLocalSuccess = false;

        private bool _isWaitingForSync;

        private int _numRetry;

        private AssetManager _assetManager;
        private GameData _gameData;
        private AppConfig _appConfig;
        private DialogManager _dialogManager;
        private LocalizationManager _localizationManager;
        private GameEventManager _eventManager;
        private Func<IEnumerator, Coroutine> _coroutine;
        public AssetLoaderAsync(AssetManager assetManager, GameData gameData, AppConfig appConfig,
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
            _assetManager.OnLoadLocalProgress += OnLoadLocalProgress;

            _progress = 0;
            _isLoadLocalSuccess = false;
            _numRetry = 0;

            // The URL is passed through AppConfig.FormatString before reaching SetupConfig, and
            // the variant list is handed over as an array.
            var data = _gameData.GetGlobalData<AssetManagementData>();
            _assetManager.SetupConfig(_appConfig.FormatString(data.url), data.activeVariants.ToArray());

            // 1: Load local files
            // Load local bundle manifest
            yield return _assetManager.LoadAssetFromLocal(true);

            // 2: Check and update from server
            _assetManager.CheckAndUpdateFromServer();

            // Only wait for download complete if there is no local asset bundle
            if (!_isLoadLocalSuccess)
            {
                _isWaitingForSync = true;
                yield return new WaitWhile(() => _isWaitingForSync);
            }

            // Progress reports complete here even when the server update is still running in the
            // background.
            _progress = 1;
        }

        void OnLoadFromServerDone(bool isSuccess, bool isNewAssetBundle)
        {
            // Failure leaves the wait engaged so the retry or dialog path can still release it;
            // success releases it.
            _isWaitingForSync = !isSuccess;

            if (!isSuccess) // Failed
            {
                // The first failure retries silently before the user is involved.
                if (_numRetry == 0) //Retry for the first time
                {
                    _numRetry++;
                    _assetManager.RetryDownloadFailedBundle();
                }
                else if (_numRetry > 0 && !_isLoadLocalSuccess)
                {
                    // Bootstrap is still blocked on the server because there are no local bundles,
                    // so the user must retry through the dialog.
                    _coroutine(showDialogError());
                }
                else
                {
                    // After a retry has failed and local bundles are loaded, further server
                    // results are ignored and the app keeps running on local assets.
                    _assetManager.OnLoadFromServerDone -= OnLoadFromServerDone;
                }
            }
            else
            {
                var loaderState = BootstrapLoaderState.GetFromCache(_gameData);
                loaderState.assetLoaderState.isDone = true;
                // Example: new bundles arrive after a local load succeeded, so this is true; if
                // the local load failed, the downloaded bundles are the first data in use, so it
                // is false.
                loaderState.assetLoaderState.haveNewData = isNewAssetBundle && _isLoadLocalSuccess;

                _eventManager.Track(-108213044, null);
                _assetManager.OnLoadFromServerDone -= OnLoadFromServerDone;
            }
        }

        void OnLoadFromLocalDone(bool isSuccess)
        {
            _isLoadLocalSuccess = isSuccess;
            // Unsubscribing after the first report keeps later local loads from changing the flag
            // or progress.
            _assetManager.OnLoadFromLocalDone -= OnLoadFromLocalDone;
            _assetManager.OnLoadLocalProgress -= OnLoadLocalProgress;
        }

        void OnLoadLocalProgress(float progress)
        {
            _progress = progress;
        }

        IEnumerator showDialogError()
        {
            // The dialog appears one second after the failure.
            yield return new WaitForSeconds(1.0f);

            string title = _localizationManager.GetString(486674859);
            string errorMessage = _localizationManager.GetString(-1463984528);
            string buttonLabel = _localizationManager.GetString(-1310018874);
            _dialogManager.ShowErrorDialog(title, errorMessage, OnRetry, buttonLabel);
        }

        void OnRetry()
        {
            // Resetting the counter means the next failure gets one automatic retry again, and
            // only a second failure brings the dialog back.
            _numRetry = 0;
            _isWaitingForSync = true;
            _assetManager.RetryDownloadFailedBundle();
        }

        public float GetProgress()
        {
            return _progress;
        }

        public void ResetProgress()
        {
            _progress = 0;
        }
    }
}
