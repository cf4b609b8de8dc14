/*
 * Non-blocking manifest loader. ProcessNode applies the manifest already on hand and starts game
 * service initialization without waiting, so its coroutine ends in the same frame with progress at
 * 1. When the service answers, values are applied again and default data is cleared on success.
 * Loader state is then recorded and OnLoadDone fires.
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
    public class ManifestLoaderAsync : IManifestBootstrapLoader, IBootstrapLoader
    {

        public delegate void LoadDone(bool isSuccess);
        public event LoadDone OnLoadDone;
		
		public ManifestLoaderAsync(Manifest manifest, GameServiceConfiguration gameServiceConfig, GameData gameData, GameEventManager eventManager, DialogManager dialogManager, 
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
			_progress = 0.0f;

			// Applies the stored manifest first, so game data is usable before the server replies.
			AddPrototypeData ();

			GameService.Instance.Initialize(_gameServiceConfig)
				.Done((Response response) =>
				{
					// Only a successful response re-applies prototype data and clears defaults; a
					// failed response or an exception reports false and keeps the earlier data.
					if (response.success == true)
					{
						AddPrototypeData ();
						_gameData.ClearDefaultData();
					}
					GameServiceInitDone(response.success);
				}, (Exception ex) => GameServiceInitDone(false));
			// Set before the service responds, so progress does not follow the request.
			_progress = 1.0f;
			yield break;

		}
		
		/// <summary>
		/// The success flag is stored as haveNewData and also passed to OnLoadDone.
		/// </summary>
		private void GameServiceInitDone(bool manifestChanged)
		{
			// Save Process Done
			var loaderState = BootstrapLoaderState.GetFromCache (_gameData);
			loaderState.manifestLoaderState.isDone = true;
			loaderState.manifestLoaderState.haveNewData = manifestChanged;
			
			// Event
			_eventManager.Track(EventID.eventAppInit, null );
			if (OnLoadDone!=null) {
				OnLoadDone(manifestChanged);
			}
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
