/*
 * Bootstrapping node that prepares the game service and manifest, picks a blocking or non-blocking
 * manifest loader, and sends timing analytics around the download. PreInitialize must run before
 * ProcessNode, because it builds the service configuration and the loader that ProcessNode and
 * processProgress rely on. ProcessNode records a start time and hands control to the loader's
 * coroutine. The loader's OnLoadDone callback then sends the completion event with the elapsed
 * seconds.
 */
using UnityEngine;
using Zenject;
using System;
using System.Collections;
using BestHTTP;
using BestHTTP.Authentication;
using Jalnodor.Libraries.DarkMatter;
using Hearts.UI.GenericDialog;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.ManifestUtil;
using LanvaTia.App.Localization;
using LanvaTia.App.Core;

namespace Jalnodor.Libraries.DarkMatter
{
    [Serializable,
    CreateAssetMenu(menuName = "Managers/Bootstrapping/GameServiceNode", fileName = "GameServiceNode")]
    public class GameServiceNodeExtension : GameServiceNode
    {  
        [Inject] Manifest _manifest = null;
		[Inject] GameData _gameData = null;
		[Inject] GameEventManager _eventManager = null;
		[Inject] DialogManager _dialogManager = null;
        [Inject] LocalizationManager _localizationManager = null;
        [Inject] AnalyticManager _analytic = null;
        private float startLoadTime = 0.0f;
        private float startDownTime = 0.0f;

        private IBootstrapLoader _loader = null;
        private GameServiceConfiguration _gameServiceConfig;

        /// <summary>
        /// Reports 0 until PreInitialize has created a loader, then the loader's own progress from
        /// 0 to 1.
        /// </summary>
        public override float processProgress
        {
            get
            {
                if (_loader == null)
                {
                    return 0;
                }

                return _loader.GetProgress();
            }
        }

		public override void PreInitialize()
		{
			// Prepare GameService Instance
			GameService.Instance.PreInitialize();
			Manifest.Instance.PreInitialize();

            // Must come before loader creation, because the config is passed into the loader's
            // constructor.
            CreateDefaultServiceConfig();            

			bool newVersionFirstLaunch = BootstrapLoaderState.IsFirstLaunchNewVersion ();
			// The GetValue extension looks this up under the key "BootstrapConfig" and yields null
			// when it is absent, which leads to sync loading.
			BootstrapConfig config = _manifest.GetValue<BootstrapConfig>();
			// Async is chosen only when the config asks for it, this is not the first launch of a
			// new app version, and a manifest is already present; otherwise the blocking loader is
			// used.
			if (config != null && config.manifestLoadingType == BootstrapLoadingType.Async && 
				newVersionFirstLaunch == false && _manifest.hasManifest)
			{
				// Async Loading
				_loader = new ManifestLoaderAsync(_manifest, _gameServiceConfig, _gameData, _eventManager, _dialogManager, _localizationManager, 
                StartCoroutine);
				var loader = _loader as ManifestLoaderAsync;
				loader.OnLoadDone += Loader_OnLoadDone;
			}
			else
			{
				// Sync Loading
				_loader = new ManifestLoaderSync(_manifest, _gameServiceConfig, _gameData, _eventManager, _dialogManager, _localizationManager,
                StartCoroutine);
				var loader = _loader as ManifestLoaderSync;
				loader.OnLoadDone += Loader_OnLoadDone;
			}

			// Applies the manifest's proxy settings before any service request is made.
			_loader.OnInitialize();
		}

		public override void Reset ()
		{
			base.Reset ();
			if(_loader != null )
			{
				// Only the progress is reset; the loader instance is kept for the next
				// ProcessNode.
				_loader.ResetProgress();
			}
		}

		/// <summary>
		/// Both loaders raise this with their success flag when a load completes.
		/// </summary>
		void Loader_OnLoadDone(bool isSuccess)
		{            
			DownloadCompleted(isSuccess);
		}
		
		/// <summary>
		/// Restarts the download timer on every run, then yields until the loader's coroutine ends.
		/// </summary>
		public override IEnumerator	ProcessNode( bool isRetry )
		{            
            DownloadStart();
			yield return _loader.ProcessNode();		    
        }

        private void CreateDefaultServiceConfig()
        {
            // Debug builds get the staging configuration and release builds the live one; both
            // pass the same three-element string array.
            if (Debug.isDebugBuild)
            {
                _gameServiceConfig = new GameServiceConfiguration(
                    "YOUR_GAME_ID",
                    "YOUR_TEST_APP_KEY",
                    "https://v5-api-staging.gameserver.example",
                    "YOUR_TEST_APP_SECRET",
                    "YOUR_TEST_APP_TOKEN",
                    new string[3]{ "0.5",
                                    "1.0",
                                    "3.0"});
            }
            else
            {
                _gameServiceConfig = new GameServiceConfiguration(
                    "YOUR_GAME_ID",
                    "YOUR_LIVE_APP_KEY",
                    "https://v5-api.gameserver.example",
                    "YOUR_LIVE_APP_SECRET",
                    "YOUR_LIVE_APP_TOKEN",
                    new string[3]{ "0.5",
                                    "1.0",
                                    "3.0"});
            }
        }

        /// <summary>
        /// Lists DarkMatterNode as the node type this node depends on.
        /// </summary>
        public override Type[] typeDependencies
        {
            get { return new Type[] { typeof(DarkMatterNode) }; }
        }

        private void LoadStart()
        {
            startLoadTime = Time.time;
            _analytic.SendAnalyticsEvent("lost", "GameServiceNodeExtension", string.Empty, string.Empty, string.Empty);
        }
        private void LoadCompleted()
        {
            float time = Time.time - startLoadTime;
            _analytic.SendAnalyticsEvent("loco", "GameServiceNodeExtension", string.Empty, string.Empty, string.Empty, time);                                                      
        }

        private void DownloadStart()
        {
            startDownTime = Time.time;
            _analytic.SendAnalyticsEvent("dost", "GameServiceNodeExtension", string.Empty, string.Empty, string.Empty);
        }

        private void DownloadCompleted(bool isSuccess)
        {
            // Elapsed seconds since the last DownloadStart, measured with Time.time.
            float time = Time.time - startDownTime;
            _analytic.SendAnalyticsEvent("doco", "GameServiceNodeExtension", string.Empty, string.Empty, isSuccess, time);
        }
    }
}
