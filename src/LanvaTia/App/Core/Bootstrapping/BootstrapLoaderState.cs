using LanvaTia.App.Core.Data;
using UnityEngine;

namespace LanvaTia.App.Core.Bootstrapping
{
	/// <summary>
	/// These state shared throughout bootstrap sceene, Other module also can query state of bootstrap from this state
	/// </summary>
	public class BootstrapLoaderState
	{
		// unique key to query state from game data
		public const string NAME = "BootstrapLoaderState";
		
		// cached validate single launch for each app version
		private const string KEY_LAST_LAUNCH_VERSION = "last_launch_version";
        
		public LoaderState manifestLoaderState = new LoaderState();
		public LoaderState assetLoaderState = new LoaderState();
		public LoaderState localizationLoaderState = new LoaderState();

		/// <summary>
		/// Get state object in singleton mode from game data
		/// </summary>
		public static BootstrapLoaderState GetFromCache(GameData gameData)
		{
			if (gameData == null)
			{
				return null;
			}

			// The entry is stored with int.MaxValue as its lifetime so later Get calls keep
			// finding the same instance.
			BootstrapLoaderState bootstrap = gameData.MemCached.Get<BootstrapLoaderState>(NAME);
			if (bootstrap == null)
			{
				bootstrap = new BootstrapLoaderState();
				gameData.MemCached.Set(NAME, bootstrap, int.MaxValue);
			}

			return bootstrap;
		}

		/// <summary>
		/// Check if player launch first time after app version upgrade from store
		/// </summary>
		public static bool IsFirstLaunchNewVersion()
		{
			// A missing key returns the default string, which never equals a real version, so a
			// fresh install counts as a first launch.
			string gameVersion = PlayerPrefs.GetString(KEY_LAST_LAUNCH_VERSION);
			return gameVersion != Application.version;
		}

		/// <summary>
		/// Mark current launch is single launch
		/// </summary>
		public static void OverrideFirstLaunch()
		{
			// Save is called at once so the mark survives the app being killed before PlayerPrefs
			// would otherwise flush.
			PlayerPrefs.SetString(KEY_LAST_LAUNCH_VERSION, Application.version);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Individual loader state
		/// </summary>
		public class LoaderState
		{
			// it is true if loader finish job
			public bool isDone = false;
			
			// it have trigger on download new data
			public bool haveNewData = false;

			public void Reset()
			{
				// Clears both flags so the next load cycle starts from not-done with no new data.
				isDone = false;
				haveNewData = false;
			}
		}
	}
}
