// Stand-in for UnityEngine.SceneManagement (Unity engine, headless): scenes are JSON files data/scenes/<name>.json.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	internal sealed class SceneData
	{
		internal string name, path;
		internal bool loaded, implicitScene;
		internal int handle;
	}

	public struct Scene : IEquatable<Scene>
	{
		internal readonly SceneData m_Data;
		internal Scene(SceneData data) { m_Data = data; }

		public string name => m_Data?.name;
		public string path => m_Data?.path;
		public bool isLoaded => m_Data != null && m_Data.loaded;
		public int handle => m_Data?.handle ?? 0;
		public bool IsValid() => m_Data != null;

		public GameObject[] GetRootGameObjects()
		{
			var result = new List<GameObject>();
			GetRootGameObjects(result);
			return result.ToArray();
		}

		public void GetRootGameObjects(List<GameObject> rootGameObjects)
		{
			if (!isLoaded) throw new ArgumentException("The scene is not loaded.");
			rootGameObjects.Clear();
			foreach (var go in Engine.s_Objects)
				if (!go.m_Destroyed && go.transform.m_Parent == null && go.m_Scene == m_Data) rootGameObjects.Add(go);
		}

		public static bool operator ==(Scene a, Scene b) => a.m_Data == b.m_Data;
		public static bool operator !=(Scene a, Scene b) => a.m_Data != b.m_Data;
		public bool Equals(Scene other) => m_Data == other.m_Data;
		public override bool Equals(object other) => other is Scene s && Equals(s);
		public override int GetHashCode() => handle;
	}

	public static class SceneManager
	{
		static readonly List<SceneData> s_Scenes = new List<SceneData>();
		static SceneData s_Active, s_Loading, s_DontDestroy;
		static int s_NextHandle;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;

		public static int sceneCount => s_Scenes.Count;
		public static Scene GetActiveScene() => new Scene(s_Active);
		public static Scene GetSceneAt(int index) => new Scene(s_Scenes[index]);

		public static Scene GetSceneByName(string name)
		{
			foreach (var s in s_Scenes)
				if (s.name == name || s.path == name) return new Scene(s);
			return default;
		}

		public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (SceneFile(sceneName) == null) { NotFound(sceneName); return; }
			Engine.Schedule(null, () => LoadNow(sceneName, mode));
		}

		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (SceneFile(sceneName) == null) { NotFound(sceneName); return null; }
			var op = new AsyncOperation { m_IsSceneLoad = true };
			Engine.Schedule(op, () => LoadNow(sceneName, mode));
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			// A scene that is not valid only logs an error and yields null here, where Unity's
			// UnloadSceneAsync throws an ArgumentException saying the scene to unload is invalid.
			if (!CanUnload(scene)) return null;
			var op = new AsyncOperation();
			Engine.Schedule(op, () => Unload(scene.m_Data));
			return op;
		}

		[Obsolete("Use SceneManager.UnloadSceneAsync.")]
		public static bool UnloadScene(string sceneName) => UnloadScene(GetSceneByName(sceneName));
		[Obsolete("Use SceneManager.UnloadSceneAsync.")]
		public static bool UnloadScene(Scene scene)
		{
			if (!CanUnload(scene)) return false;
			Unload(scene.m_Data);
			return true;
		}

		static bool CanUnload(Scene scene)
		{
			if (!scene.IsValid() || !s_Scenes.Contains(scene.m_Data))
			{
				Debug.LogError("Scene to unload is invalid");
				return false;
			}
			if (s_Scenes.Count == 1)
			{
				Debug.LogError("Unloading the last loaded scene " + scene.name + ", is not supported.");
				return false;
			}
			return true;
		}

		static void NotFound(string sceneName) =>
			Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");

		internal static string SceneFile(string sceneName)
		{
			if (string.IsNullOrEmpty(sceneName)) return null;
			var file = Path.Combine(Application.s_DataFolder, "scenes", Path.GetFileNameWithoutExtension(sceneName) + ".json");
			return File.Exists(file) ? file : null;
		}

		// Loads at once: every object is built and its fields set, then Awake/OnEnable run in execution order, then sceneLoaded.
		internal static Scene LoadNow(string sceneName, LoadSceneMode mode)
		{
			var file = SceneFile(sceneName);
			if (file == null) { NotFound(sceneName); return default; }
			var data = new SceneData { name = Path.GetFileNameWithoutExtension(sceneName), path = "scenes/" + Path.GetFileName(file), handle = ++s_NextHandle };
			var merge = new List<SceneData>();
			if (mode == LoadSceneMode.Single)
				foreach (var s in s_Scenes.ToArray())
				{
					if (s.implicitScene) merge.Add(s);
					else Unload(s);
				}
			s_Scenes.Add(data);
			List<GameObject> roots;
			s_Loading = data;
			try { roots = AssetFiles.LoadScene(file); }
			finally { s_Loading = null; }
			foreach (var s in merge)
			{
				foreach (var go in Engine.s_Objects)
					if (go.m_Scene == s) go.m_Scene = data;
				s_Scenes.Remove(s);
			}
			data.loaded = true;
			if (mode == LoadSceneMode.Single || s_Active == null || s_Active.implicitScene || !s_Scenes.Contains(s_Active))
				s_Active = data;
			Engine.ActivateLoaded(roots);
			Engine.Raise(sceneLoaded, new Scene(data), mode);
			return new Scene(data);
		}

		static void Unload(SceneData data)
		{
			if (!s_Scenes.Contains(data)) return;
			foreach (var go in Engine.s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null && go.m_Scene == data) Engine.DestroyImmediate(go);
			data.loaded = false;
			s_Scenes.Remove(data);
			if (s_Active == data) s_Active = s_Scenes.Count > 0 ? s_Scenes[0] : null;
			Engine.Raise(sceneUnloaded, new Scene(data));
		}

		// The scene new GameObjects go to: the one being loaded, else the active one (an untitled scene before any load).
		internal static SceneData TargetScene()
		{
			if (s_Loading != null) return s_Loading;
			if (s_Active == null)
			{
				s_Active = new SceneData { name = "", path = "", loaded = true, implicitScene = true, handle = ++s_NextHandle };
				s_Scenes.Add(s_Active);
			}
			return s_Active;
		}

		internal static SceneData DontDestroyScene =>
			s_DontDestroy ??= new SceneData { name = "DontDestroyOnLoad", path = "", loaded = true, handle = -1 };

		internal static void ResetState()
		{
			s_Scenes.Clear();
			s_Active = s_Loading = s_DontDestroy = null;
			sceneLoaded = null;
			sceneUnloaded = null;
		}
	}
}
