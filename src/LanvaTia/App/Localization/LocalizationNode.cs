/*
 * Bootstrap step that loads localization. On its first run it hooks the manager's local and server
 * completion events and sends timed analytics events for each. It then builds server data from the
 * LocalizationData global, passing each URL through AppConfig.FormatString, and hands that data to
 * LocalizationManager. Finally it creates an async or a sync loader and yields that loader's
 * ProcessNode.
 */
using System;
using System.Collections;

using UnityEngine;

using Zenject;

using LanvaTia.App.Core;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Sys.IO;

using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;


namespace LanvaTia.App.Localization
{
	[Serializable]
	[CreateAssetMenu(menuName = "Managers/Bootstrapping/LocalizationNode", fileName = "LocalizationNode")]
	public class LocalizationNode : HiveDrone
	{
		[Inject]
		private LocalizationManager _localizationManager;

		[Inject]
		private GameData _gameData;

		[Inject]
		private GameEventManager _eventManager;

		[Inject]
		private AppConfig _appConfig;

		[Inject]
		private AnalyticManager _analytic;

		/// <summary>
		/// Time.time stamps taken by LoadStart and DownloadStart. The completion handlers subtract
		/// them to report elapsed seconds.
		/// </summary>
		private float startLoadTime;
		private float startDownTime;

		private IBootstrapLoader _loader;

		/// <summary>
		/// The body runs only once per node: after _loader is set, later calls return early, so
		/// URLs are formatted a single time.
		/// </summary>
		private void LazyCreateLoader()
		{
			if (_loader != null)
				return;

			LocalizationServerData serverData = new LocalizationServerData();

			serverData.languages = _gameData.GetGlobalData<LocalizationData>().languages;

			for (int i = 0; i < serverData.languages.Count; i++)
			{
				serverData.languages[i].url = _appConfig.FormatString(serverData.languages[i].url);
			}

			_localizationManager.SetServerData(serverData);

			bool isNewVersion = BootstrapLoaderState.IsFirstLaunchNewVersion();

			// The async loader needs the config to request Async and the run not to be the first
			// launch of a new version. A missing BootstrapConfig makes the comparison false, so
			// the sync loader is used.
			if (_gameData.GetGlobalData<BootstrapConfig>()?.localizationLoadingType == BootstrapLoadingType.Async && !isNewVersion)
				_loader = new LocalizationLoaderAsync(_localizationManager, _gameData, _eventManager);
			else
				_loader = new LocalizationLoaderSync(_localizationManager, _gameData, _eventManager);

			_loader.OnInitialize();
		}

		public override IEnumerator ProcessNode(bool isRetrying)
		{
			// A retry ends at once, without re-subscribing the handlers or restarting the loader.
			if (isRetrying)
				yield break;

			_localizationManager.OnLoadServerDone += OnLoadServerDone;
			_localizationManager.OnLoadLocalDone += OnLoadLocalDone;

			// Timers start and handlers are attached before the loader is created and initialized,
			// so load events raised from then on are timed.
			LoadStart();
			DownloadStart();

			LazyCreateLoader();

			yield return _loader.ProcessNode();
		}

        public override float processProgress
        {
			get { return _loader != null ? _loader.GetProgress() : 0; }
        }

        public override Type[] typeDependencies
		{
			get
			{
				// GameDataLoadingNode must finish first, because LazyCreateLoader reads global
				// data from GameData.
				return new Type[]
				{
					typeof(GameDataLoadingNode)
				};
			}
		}

        public override void Reset()
		{
			base.Reset();

			if (_loader != null)
			{
				_loader.ResetProgress();
			}
		}

		private void OnLoadServerDone(bool isSuccess)
		{
			DownloadCompleted(isSuccess);
		}

		private void OnLoadLocalDone()
		{
			LoadCompleted();
		}

		private void LoadStart()
		{
			startLoadTime = Time.time;

			_analytic.SendAnalyticsEvent("lost", "LocalizationNode", string.Empty, string.Empty, string.Empty, new string[0]);
		}

		private void LoadCompleted()
		{
			float totalLoadTime = Time.time - startLoadTime;

			_analytic.SendAnalyticsEvent("loco", "LocalizationNode", string.Empty, string.Empty, string.Empty, new object[] { totalLoadTime });
		}

		private void DownloadStart()
		{
			startDownTime = Time.time;

			_analytic.SendAnalyticsEvent("dost", "LocalizationNode", string.Empty, string.Empty, string.Empty, new string[0]);
		}

		private void DownloadCompleted(bool isSuccess)
		{
			float totalDownloadTime = Time.time - startDownTime;

			_analytic.SendAnalyticsEvent("doco", "LocalizationNode", string.Empty, string.Empty, isSuccess, new object[] { totalDownloadTime });
		}
	}
}
