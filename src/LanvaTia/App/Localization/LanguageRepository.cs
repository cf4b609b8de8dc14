using System.Collections;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

using UnityEngine;
using LanvaTia.App.Sys.IO;

namespace LanvaTia.App.Localization
{
	/// <summary>
	/// Cache of downloaded packs under the temp-cache root, with a JSON record mapping each
	/// language to its last-modified date string.
	/// </summary>
	public class LanguageRepository
	{
		private const string ROOT_FOLDER = "Export/Localization";
		private const string STREAMING_FOLDER = "Localization";
		private const string REPOSITORY_FILE = "Export/Localization/records.json";

		private Dictionary<SystemLanguage, string> m_Records = new Dictionary<SystemLanguage, string>();

		public LanguageRepository()
		{
			// A missing or unreadable record file yields an empty map, so every language counts as
			// uncached.
			m_Records = FileSystem.ReadJSONFileAndMake(REPOSITORY_FILE, new Dictionary<SystemLanguage, string>(), false).makeData;
		}

		// Saves the object using JSON.
		private void SaveRecords()
		{
			FileSystem.WriteJSONFile(REPOSITORY_FILE, m_Records, true, true, false, false);
		}

		// Retrieves the last modified date for the language, if the language is cached.
		public DateTime? LanguageLastModified(SystemLanguage language)
		{
			if (ContainsLanguage(language))
			{
				// The stored date is parsed in the invariant culture that AddLanguage writes it in,
				// falling back to the current culture for records written in it earlier.
				DateTime parsed;
				if (DateTime.TryParse(m_Records[language], CultureInfo.InvariantCulture, DateTimeStyles.None, out parsed))
				{
					return parsed;
				}
				return Convert.ToDateTime(m_Records[language]);
			}

			return null;
		}

		// Checks to see if the language is stored locally.
		public bool ContainsLanguage(SystemLanguage language)
		{
			return m_Records.ContainsKey(language);
		}

		/// <summary>
		/// Saves the language bundle and updates the repository.
		/// </summary>
		public void AddLanguage(SystemLanguage language, byte[] bytes, DateTime? lastModified)
		{
			// The record is updated only when the bytes are written, so the map never lists a file
			// that failed to save.
			if (FileSystem.WriteBytes(string.Format("{0}/{1}.unity3d", ROOT_FOLDER, language.ToString()), bytes, false, false))
			{
				// Without a server date, the current UTC time is recorded instead.
				var date = lastModified != null ? lastModified.Value.ToString(CultureInfo.InvariantCulture) : System.DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);

				if (ContainsLanguage(language))
				{
					m_Records[language] = date;
				}
				else
				{
					m_Records.Add(language, date);
				}
                
				SaveRecords();
			}
		}

		// Loads a language bundle from local file storage.
		public LanguageData LoadLanguage(SystemLanguage language)
		{
			if (ContainsLanguage(language))
			{
				var response = FileSystem.ReadBytes(string.Format("{0}/{1}.unity3d", ROOT_FOLDER, language.ToString()));

				if (response.success)
				{
					var bundle = AssetBundle.LoadFromMemory(response.bytes);
					var data = bundle.LoadAsset<LanguageData>(language.ToString());
					bundle.Unload(false);

					return data;
				}
			}

			return null;
		}

		public delegate void EventLoadDefaultDone(LanguageData model);

		// Loads a language bundle from the default streamming assets folder.
		public IEnumerator LoadFromDefault(SystemLanguage language, EventLoadDefaultDone OnLoadDefaultDone)
		{
			// The streaming pack name is lower-cased, while cached files and asset names use the
			// enum name as written.
			var relativePath = string.Format("{0}/{1}.unity3d", STREAMING_FOLDER, language.ToString().ToLower());
			var filePath = Path.Combine(Application.streamingAssetsPath, relativePath);

			Debug.Log("Load language: " + filePath);

			LanguageData model = null;
			AssetBundle bundle = null;

			// On some platforms streaming assets sit behind a URL and can't be opened as files, so
			// they are fetched instead.
			if (filePath.Contains("://"))
			{
				var www =  new WWW(filePath);
				yield return www;
				bundle = AssetBundle.LoadFromMemory(www.bytes);
			}
			else
			{
				bundle = AssetBundle.LoadFromFile(filePath);
			}
			
			if(bundle != null)
			{
				model = bundle.LoadAsset<LanguageData>(language.ToString());
				bundle.Unload(false);
			}

			if (OnLoadDefaultDone != null)
				OnLoadDefaultDone(model);
		}

		// Loads a language bundle from bytes.
		public LanguageData LoadLanguage(SystemLanguage language, byte[] bytes)
		{
			var bundle = AssetBundle.LoadFromMemory(bytes);
			var data = bundle.LoadAsset<LanguageData>(language.ToString());
			bundle.Unload(false);

			return data;
		}

		// Loads a language bundle from a custom file path.
		public LanguageData LoadLanguageFromDirectory(SystemLanguage language, string dirPath)
		{
			var response = FileSystem.ReadBytes(string.Format("{0}/{1}.unity3d", dirPath, language.ToString()));

			if (response.success)
			{
				var bundle = AssetBundle.LoadFromMemory(response.bytes);
				var data = bundle.LoadAsset<LanguageData>(language.ToString());
				bundle.Unload(false);

				return data;
			}

			return null;
		}
	}
}
