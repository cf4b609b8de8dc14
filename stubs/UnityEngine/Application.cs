// Stand-in for UnityEngine.Application (Unity engine, headless): paths under one settable data folder, a mobile (Android) platform.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static string s_DataFolder = Path.GetFullPath("data");
		internal static string s_PersistentFolder = Path.Combine(Path.GetTempPath(), "unity-persistent");
		internal static bool s_QuitRequested;

		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string dataPath => s_DataFolder;
		public static string streamingAssetsPath => Path.Combine(s_DataFolder, "StreamingAssets");
		public static string persistentDataPath => s_PersistentFolder;
		public static string temporaryCachePath => Path.Combine(s_PersistentFolder, "Cache");
		/// <summary>
		/// Fixed to Android in this stub, with isEditor always false and isPlaying always true,
		/// whereas Unity reports the platform and state actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static string version => EngineHost.Version;
		public static string productName => EngineHost.ProductName;
		public static string unityVersion => "2019.4.40f1";
		public static SystemLanguage systemLanguage => EngineHost.Language;
		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url)
		{
			System.Console.Out.WriteLine("OpenURL: " + url);
			EngineHost.OpenedUrls.Add(url);
		}
		/// <summary>
		/// Only sets a flag here; Unity's Quit shuts the player down.
		/// </summary>
		public static void Quit() => s_QuitRequested = true;

		static bool s_Raising;

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (s_Raising || logMessageReceived == null) return;
			s_Raising = true;
			try { logMessageReceived(condition, stackTrace, type); }
			catch (System.Exception e) { System.Console.Error.WriteLine("logMessageReceived handler failed: " + e); }
			finally { s_Raising = false; }
		}

		internal static void ResetEvents()
		{
			logMessageReceived = null;
			s_QuitRequested = false;
			targetFrameRate = -1;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}
	}
}
