// Stand-in for Unity's player (Unity engine, headless): what the host program and the tests call to start, step and stop the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string Version = "1.0.0";
		public static string ProductName = "Hearts";
		public static SystemLanguage Language = SystemLanguage.English;
		public static readonly List<string> OpenedUrls = new List<string>();

		public static string DataFolder => Application.s_DataFolder;
		public static string PersistentFolder => Application.s_PersistentFolder;
		public static int FrameCount => Time.frameCount;
		public static bool HasQuit => Engine.s_Quit;

		// dataFolder: the read-only data/ folder (scenes, prefabs, Resources, StreamingAssets); persistentFolder: writable (PlayerPrefs, saves).
		public static void SetFolders(string dataFolder, string persistentFolder)
		{
			Application.s_DataFolder = Path.GetFullPath(dataFolder);
			Application.s_PersistentFolder = Path.GetFullPath(persistentFolder);
			Directory.CreateDirectory(Application.s_PersistentFolder);
			PlayerPrefs.Reset();
		}

		// Runs the static [RuntimeInitializeOnLoadMethod] methods of the assemblies: BeforeSceneLoad-like ones when
		// beforeSceneLoad is true, AfterSceneLoad ones otherwise.
		public static void RunInitializers(bool beforeSceneLoad, params Assembly[] assemblies)
		{
			foreach (var asm in assemblies)
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (var t in types)
				{
					if (t == null || t.IsGenericTypeDefinition) continue;
					foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						var a = m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
						if (a == null || m.GetParameters().Length != 0) continue;
						if ((a.loadType != RuntimeInitializeLoadType.AfterSceneLoad) == beforeSceneLoad) Engine.Call(null, m);
					}
				}
			}
		}

		// Unity's start: BeforeSceneLoad initializers, the first scene (Awake/OnEnable), AfterSceneLoad initializers.
		// Start and Update come with the first Step.
		public static Scene Start(string firstScene, params Assembly[] assemblies)
		{
			RunInitializers(true, assemblies);
			var scene = LoadScene(firstScene);
			RunInitializers(false, assemblies);
			return scene;
		}

		// Loads a scene at once (LoadSceneMode.Single unless additive).
		public static Scene LoadScene(string sceneName, bool additive = false) =>
			SceneManager.LoadNow(sceneName, additive ? LoadSceneMode.Additive : LoadSceneMode.Single);

		public static void Step() => Engine.Step();

		public static void RunFrames(int frames)
		{
			for (int i = 0; i < frames && !Engine.s_Quit; i++) Engine.Step();
		}

		// Steps until the predicate holds (checked before each frame); false if maxFrames ran out or the application quit first.
		public static bool RunUntil(Func<bool> predicate, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (predicate()) return true;
				if (Engine.s_Quit) return false;
				Engine.Step();
			}
			return predicate();
		}

		// As a phone going to the background (OnApplicationFocus(false), OnApplicationPause(true)) and back
		// (OnApplicationPause(false), OnApplicationFocus(true)), to the scripts of active objects.
		public static void Pause(bool paused)
		{
			if (paused) Engine.Broadcast("OnApplicationFocus", false);
			Engine.Broadcast("OnApplicationPause", paused);
			if (!paused) Engine.Broadcast("OnApplicationFocus", true);
		}

		// OnApplicationQuit, PlayerPrefs saved, every object destroyed; further steps do nothing.
		public static void Quit() => Engine.Quit();

		// Forgets every object, scene, loaded asset and bundle, the PlayerPrefs cache, time and the engine's events (for tests).
		public static void Reset()
		{
			Engine.Reset();
			OpenedUrls.Clear();
		}
	}
}
