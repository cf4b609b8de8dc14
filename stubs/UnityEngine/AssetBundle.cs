// Stand-in for UnityEngine.AssetBundle, AssetBundleManifest and their requests (Unity engine, headless).
// A bundle is a folder of asset JSON files, or a JSON file/bytes {"bundle": "<folder under data>"} or {"name": ..., "assets": {name: asset}}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		internal static readonly List<AssetBundle> s_Loaded = new List<AssetBundle>();

		string m_Folder;
		JsonDocument m_Inline;
		string m_Key;
		readonly List<string> m_Names = new List<string>();
		readonly List<string> m_LoadedKeys = new List<string>();

		public static AssetBundle LoadFromFile(string path)
		{
			// A folder is accepted as a bundle in this stub; Unity's LoadFromFile reads only a
			// bundle archive file.
			if (Directory.Exists(path)) return Open(Path.GetFileName(path.TrimEnd('/', '\\')), Path.GetFullPath(path), null);
			if (!File.Exists(path))
			{
				Debug.LogError($"Unable to open archive file: {path}");
				return null;
			}
			return FromBytes(File.ReadAllBytes(path), Path.GetFileName(path), Path.GetFullPath(path));
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			var request = new AssetBundleCreateRequest();
			Engine.Schedule(request, () => request.assetBundle = LoadFromFile(path));
			return request;
		}

		public static AssetBundle LoadFromMemory(byte[] binary) => FromBytes(binary, null, null);

		static AssetBundle FromBytes(byte[] binary, string name, string key)
		{
			JsonDocument doc;
			try { doc = AssetFiles.Parse(Encoding.UTF8.GetString(binary ?? new byte[0])); }
			catch (JsonException)
			{
				Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
				return null;
			}
			var root = doc.RootElement;
			if (Loader.Str(root, "bundle") is string folder)
			{
				doc.Dispose();
				var full = Path.GetFullPath(Path.Combine(Application.s_DataFolder, folder));
				if (!Directory.Exists(full))
				{
					Debug.LogError($"Unable to open archive file: {full}");
					return null;
				}
				return Open(name ?? Path.GetFileName(full.TrimEnd('/', '\\')), full, null);
			}
			name = Loader.Str(root, "name") ?? name ?? "memory";
			return Open(name, null, doc, key);
		}

		static AssetBundle Open(string name, string folder, JsonDocument inline, string key = null)
		{
			foreach (var b in s_Loaded)
				if (b.name == name)
				{
					Debug.LogError($"The AssetBundle '{name}' can't be loaded because another AssetBundle with the same files is already loaded.");
					return null;
				}
			var bundle = new AssetBundle { name = name, m_Folder = folder, m_Inline = inline, m_Key = folder ?? key ?? "bundle:" + name };
			if (folder != null)
			{
				foreach (var f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
					bundle.m_Names.Add(Path.GetRelativePath(folder, f).Replace('\\', '/'));
				bundle.m_Names.Sort(StringComparer.Ordinal);
			}
			else if (inline.RootElement.TryGetProperty("assets", out var assets) && assets.ValueKind == JsonValueKind.Object)
				foreach (var p in assets.EnumerateObject()) bundle.m_Names.Add(p.Name);
			s_Loaded.Add(bundle);
			return bundle;
		}

		static string Stem(string n)
		{
			n = n.Replace('\\', '/');
			n = n.Substring(n.LastIndexOf('/') + 1);
			int dot = n.LastIndexOf('.');
			return dot > 0 ? n.Substring(0, dot) : n;
		}

		bool Matches(string entry, string name) =>
			string.Equals(entry, name, StringComparison.OrdinalIgnoreCase)
			|| string.Equals(Stem(entry), name, StringComparison.OrdinalIgnoreCase)
			|| string.Equals(Stem(entry), Stem(name), StringComparison.OrdinalIgnoreCase) && name.Contains('/') && entry.EndsWith(name.Substring(name.LastIndexOf('/')), StringComparison.OrdinalIgnoreCase);

		Object LoadEntry(string entry, Type type)
		{
			if (m_Folder != null)
			{
				var file = Path.Combine(m_Folder, entry);
				if (!m_LoadedKeys.Contains(file)) m_LoadedKeys.Add(file);
				return AssetFiles.LoadFile(file, type);
			}
			var key = m_Key + "#" + entry;
			if (!m_LoadedKeys.Contains(key)) m_LoadedKeys.Add(key);
			return AssetFiles.LoadJson(m_Inline.RootElement.GetProperty("assets").GetProperty(entry), Stem(entry), key, type);
		}

		public Object LoadAsset(string name) => LoadAsset(name, typeof(Object));
		public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
		public Object LoadAsset(string name, Type type)
		{
			if (m_Destroyed) throw new InvalidOperationException("The AssetBundle has been unloaded.");
			if (name == null) throw new ArgumentException("The input asset name cannot be null or empty.");
			foreach (var entry in m_Names)
				if (entry != "*" && Stem(entry) != "*" && Matches(entry, name))
				{
					var asset = LoadEntry(entry, type);
					if (asset != null) return asset;
				}
			// A "*" entry naming an art type stands for every art asset of that type the bundle is asked for.
			foreach (var entry in m_Names)
				if (Stem(entry) == "*" && LoadEntry(entry, null) is Object proto && type.IsAssignableFrom(proto.GetType()) && AssetFiles.IsArt(proto.GetType()))
					return AssetFiles.Art(proto.GetType(), Stem(name));
			return null;
		}

		public AssetBundleRequest LoadAssetAsync<T>(string name) => LoadAssetAsync(name, typeof(T));
		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			var request = new AssetBundleRequest();
			Engine.Schedule(request, () => request.asset = LoadAsset(name, type));
			return request;
		}

		public string[] GetAllAssetNames()
		{
			var names = new List<string>();
			foreach (var n in m_Names)
				if (Stem(n) != "*") names.Add(n.ToLowerInvariant());
			return names.ToArray();
		}

		public bool Contains(string name) => m_Names.Exists(n => Matches(n, name));

		public void Unload(bool unloadAllLoadedObjects)
		{
			foreach (var key in m_LoadedKeys)
				if (unloadAllLoadedObjects) AssetFiles.Forget(key); else AssetFiles.Detach(key);
			s_Loaded.Remove(this);
			m_Destroyed = true;
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	// Data: {"$type": "UnityEngine.AssetBundleManifest", "bundles": {"<bundle name>": "<32 hex digit hash>", ...}}
	public class AssetBundleManifest : Object
	{
		Dictionary<string, string> bundles = new Dictionary<string, string>();

		public string[] GetAllAssetBundles()
		{
			var names = new List<string>(bundles.Keys);
			names.Sort(StringComparer.Ordinal);
			return names.ToArray();
		}

		public Hash128 GetAssetBundleHash(string assetBundleName) =>
			bundles.TryGetValue(assetBundleName, out var hash) ? Hash128.Parse(hash) : default;
	}
}
