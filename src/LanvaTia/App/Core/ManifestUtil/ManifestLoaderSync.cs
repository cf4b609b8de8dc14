/*
 * Blocking manifest loader. ProcessNode starts game service initialization and yields until a
 * completion handler clears _isWaitForSync, so the bootstrap waits on the server. A failed attempt
 * is retried once right away. A second failure either finishes using the manifest already present
 * or, when there is none, shows a localized error dialog whose retry button starts initialization
 * again. Completion applies proxy and prototype data, records loader state and raises OnLoadDone.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Jalnodor.Libraries.DarkMatter;
using Hearts.UI.GenericDialog;
using UnityEngine;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.ManifestUtil;
using LanvaTia.App.Localization;
using BestHTTP;


namespace LanvaTia.App.Core.ManifestUtil
{
    public class ManifestLoaderSync : IManifestBootstrapLoader, IBootstrapLoader
	{
        public delegate void LoadDone(bool isSuccess);
        public event LoadDone OnLoadDone;
		
		public ManifestLoaderSync(Manifest manifest, GameServiceConfiguration gameServiceConfig, GameData gameData, GameEventManager eventManager, DialogManager dialogManager, 
            LocalizationManager localizationManager, Func<IEnumerator, Coroutine> coroutine)
        {
            _manifest = manifest;
			_gameServiceConfig = gameServiceConfig;
            _gameData = gameData;
            _eventManager = eventManager;
            _dialogManager = dialogManager;
            _localizationManager = localizationManager;
            _coroutine = coroutine;
		}

		public void OnInitialize ()
		{
			ConfigProxy();
		}
					
		public IEnumerator ProcessNode ()
		{
			// The wait below ends only once OnGameServiceInitDone clears this flag; error paths
			// leave it set, so retries and the dialog keep the coroutine waiting.
			_isWaitForSync = true;

			_progress = 0.0f;
			// Each run starts with its one automatic retry available.
			_numRetry = 0;
			GameServiceInit();
			
			yield return new WaitWhile(() => { return _isWaitForSync; });

			_progress = 1.0f;
		}

		private void GameServiceInit ()
		{
			_isWaitForSync = true;
			// Exceptions go to GameServiceInitError, while a response goes to
			// OnGameServiceInitDone with its success flag.
			GameService.Instance.Initialize(_gameServiceConfig)
				.Catch (
					(Exception initError) => {                    
					Debug.LogError("Init error: " + initError.Message);
					GameServiceInitError();
				})
				.Done((Response response) =>
				{
					OnGameServiceInitDone(response.success);
				});
		}
		
		private void OnGameServiceInitDone(bool isSuccess)
		{
			// Releases the waiting ProcessNode coroutine.
			_isWaitForSync = false;
			// Proxy settings are read again from the current manifest values.
			ConfigProxy();
            AddPrototypeData();

			// Save Process Done
			var loaderState = BootstrapLoaderState.GetFromCache (_gameData);
			loaderState.manifestLoaderState.isDone = true;
			// Always false for this loader, unlike the async one.
			loaderState.manifestLoaderState.haveNewData = false;

			// Event
			_eventManager.Track(EventID.eventAppInit, null );
			if (OnLoadDone!=null) {
				OnLoadDone(isSuccess);
			}
		}
		
		/// <summary>
		/// On the first failure, _numRetry goes from 0 to 1 and init runs again. On the second, the
		/// load completes as unsuccessful if a manifest is stored; otherwise the error dialog is
		/// scheduled.
		/// </summary>
		private void GameServiceInitError ()
		{
			if (_numRetry==0)
			{				
				_numRetry++;
				GameServiceInit();
			}
			else if(_numRetry>0)
			{
                if(Jalnodor.Libraries.DarkMatter.Manifest.Instance.hasManifest)
                {
                    OnGameServiceInitDone(false);
                }
                else
                {
                    _coroutine(showDialogError());
                }

			}
		}

		/// <summary>
		/// Waits one second and resets the retry count, so a dialog retry again gets one automatic
		/// retry. It then shows the dialog with GameServiceInit as the button action.
		/// </summary>
		private IEnumerator showDialogError ()
		{
			yield return new WaitForSeconds(1.0f);
			_numRetry = 0;
            string title = _localizationManager.GetString((int)Local.Enums.STRINGS.GENERIC_TEXT_ERROR_TITLE);
            string errorMessage = _localizationManager.GetString((int)Local.Enums.STRINGS.CORE_ERROR_CODE_1);
            string buttonLabel = _localizationManager.GetString((int)Local.Enums.STRINGS.BUTTON_TEXT_RETRY);
			_dialogManager.ShowErrorDialog( 
				title,
                errorMessage, 
				GameServiceInit,
				buttonLabel);            
		}

		public float GetProgress ()
		{
			return _progress;
		}

		public void ResetProgress ()
		{
			_progress = 0.0f;
		}
	}
}
