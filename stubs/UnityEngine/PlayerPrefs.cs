// Stand-in for UnityEngine.PlayerPrefs (Unity engine, headless): key/value settings kept in PlayerPrefs.json in the persistent folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> s_Values;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, JsonElement>();
				if (File.Exists(FilePath))
				{
					using var doc = JsonDocument.Parse(File.ReadAllText(FilePath));
					foreach (var p in doc.RootElement.EnumerateObject()) s_Values[p.Name] = p.Value.Clone();
				}
				return s_Values;
			}
		}

		static void Set(string key, object value) { lock (typeof(PlayerPrefs)) Values[key] = JsonSerializer.SerializeToElement(value); }
		static bool TryGet(string key, out JsonElement v) { lock (typeof(PlayerPrefs)) return Values.TryGetValue(key, out v); }

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) =>
			TryGet(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) =>
			TryGet(key, out var v) && v.ValueKind == JsonValueKind.Number ? (float)v.GetDouble() : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) =>
			TryGet(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;

		public static bool HasKey(string key) => TryGet(key, out _);
		public static void DeleteKey(string key) { lock (typeof(PlayerPrefs)) Values.Remove(key); }
		public static void DeleteAll() { lock (typeof(PlayerPrefs)) Values.Clear(); }

		public static void Save()
		{
			lock (typeof(PlayerPrefs))
			{
				if (s_Values == null) return;
				Directory.CreateDirectory(Application.persistentDataPath);
				File.WriteAllText(FilePath, JsonSerializer.Serialize(s_Values, new JsonSerializerOptions { WriteIndented = true }));
			}
		}

		internal static void Reset() { lock (typeof(PlayerPrefs)) s_Values = null; }
	}
}
