/*
 * Holds the active translations in a dictionary keyed by integer IDs and answers lookups by group
 * and key, by key alone or by ID. LoadFromLocalOrDefault takes a pack from the local cache or from
 * streaming assets, and LoadFromServer takes it from the server. Both use the language chosen by
 * SetServerData and report through OnLoadLocalDone and OnLoadServerDone.
 * InitializeAndLoadFromServer and LoadLanguageFromServer compare the server's Last-Modified header
 * with the cached date and download only when needed, reporting through a callback and
 * onLoadProgress. ReloadLanguage replaces the table, while LoadLanguage merges into it.
 */
using System.Collections.Generic;

using UnityEngine;

using Zenject;

using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Sys.IO;
using LanvaTia.WebRequest;

namespace LanvaTia.App.Localization
{
	public class LocalizationManager : AbstractGameSystem
	{
		public delegate void EventLoadLocalDone();
		public delegate void EventLoadServerDone(bool isSuccess);

		#region AbstractGameSystem
		public override void OnLevelLoaded(Level aLevel) { }
		public override void OnLevelReset(Level aLevel) { }
		public override void OnContextLoaded(Context aContext) { }
		public override void OnContextUnloaded(Context aContext) { }
		public override void OnAppPaused() { }
		public override void OnAppResumed() { }
		#endregion AbstractGameSystem

		/// <summary>
		/// Filled in Awake. GetString(groupName, key) reads it, so that overload must not run
		/// before Awake.
		/// </summary>
		private LocalizationGroupIDSO m_GroupIDs;

		[Inject]
		private LanvaTia.App.Core.Logger m_Logger;

		private LanguageRepository m_Repository;
		private LocalizationServerData m_ServerData;
		/// <summary>
		/// Maps translation IDs to text. ReloadLanguage clears and refills it, LoadLanguage
		/// overwrites matching IDs and keeps the rest, and UnloadLanguage empties it.
		/// </summary>
		private Dictionary<int, string> m_Translations = new Dictionary<int, string>();

		/// <summary>
		/// Set by SetServerData and read by LoadFromLocalOrDefault and LoadFromServer. The
		/// callback-based path takes its language as an argument and leaves this field unchanged.
		/// </summary>
		[SerializeField]
		private SystemLanguage m_Language;

		/// <summary>
		/// Becomes true once a cached or streaming-assets pack has been applied. Nothing in this
		/// class sets it back to false.
		/// </summary>
		private bool _isLocalLoaded = false;

		public delegate void OnLoadComplete(bool success);

		/// <summary>
		/// DownloadLanguage raises this with download progress, and LoadLanguage raises it with 1.0
		/// when it has a callback. LoadFromServer reports no progress.
		/// </summary>
		public event HttpProgressDelegate onLoadProgress;

		public SystemLanguage deviceLanguage
		{
			get { return Application.systemLanguage; }
		}

		public event EventLoadLocalDone OnLoadLocalDone;
		public event EventLoadServerDone OnLoadServerDone;

        private void Awake()
        {
			m_GroupIDs = LocalizationGroupIDSO.LoadInstance();
        }

		public void InitializeAndLoadFromServer(LocalizationServerData serverData, OnLoadComplete callback)
		{
			m_ServerData = serverData;

			// Example: if the device language is French and there is no French entry, the entry
			// flagged isDefault is used, or English when no entry is flagged.
			var language = serverData.IsLanguageSupported(deviceLanguage) ? deviceLanguage : serverData.GetDefaultLanguage();

			LoadLanguageFromServer(language, callback);
		}

		public bool GetIsLocalLoaded()
		{
			return _isLocalLoaded;
		}

		public void SetServerData(LocalizationServerData serverData)
		{
			m_ServerData = serverData;

			m_Language = serverData.IsLanguageSupported(deviceLanguage) ? deviceLanguage : serverData.GetDefaultLanguage();
		}

		public LocalizationServerData GetServerData()
		{
			return m_ServerData;
		}

		public void LoadFromLocalOrDefault()
		{
			// The repository reads its records file in its constructor, so it is created on first
			// use here and in the other load methods.
			if (m_Repository == null) m_Repository = new LanguageRepository();

			var languageData = m_Repository.LoadLanguage(m_Language);

			if (languageData != null)
			{
				Debug.Log("Load localization from local");

				_isLocalLoaded = true;
				ReloadLanguage(languageData);

				if (OnLoadLocalDone != null)
					OnLoadLocalDone();
			}
			else
			{
				// The streaming-assets load runs as a coroutine. OnLoadLocalDone fires even when
				// that bundle is missing, so callers must check GetIsLocalLoaded to learn whether
				// a pack was applied.
				StartCoroutine(m_Repository.LoadFromDefault(m_Language, (LanguageData defaultData) =>
				{
					if (defaultData != null)
					{
						Debug.Log("Load localization from streaming asset");
						_isLocalLoaded = true;
						ReloadLanguage(defaultData);
					}

					if (OnLoadLocalDone != null)
						OnLoadLocalDone();
				}));
			}
		}

		public void LoadFromServer()
		{
			if (m_Repository == null) m_Repository = new LanguageRepository();

			// Requires SetServerData to have run and the server data to hold an entry for
			// m_Language.
			var languageServerData = m_ServerData.GetLanguageServerData(m_Language);

			HttpRequestHelper.GetBytes(languageServerData.url, null, (HttpBytesResponse response) =>
			{
				var success = response.success;

				if (success)
				{
					var date = response.GetLastModifiedDate();

					// The bytes are cached with the server's Last-Modified date, or the current
					// UTC time when it is absent. They are then parsed straight from memory rather
					// than re-read from disk.
					m_Repository.AddLanguage(m_Language, response.bytes, date);

					var languageData = m_Repository.LoadLanguage(m_Language, response.bytes);

					ReloadLanguage(languageData);
				}

				// Also fires on failure, with false, and in that case the current translations are
				// left untouched.
				if (OnLoadServerDone != null)
					OnLoadServerDone(success);
			});
		}

		/// <summary>
		/// Clears the table before refilling it. The data must not be null, and each ID must appear
		/// only once, because Dictionary.Add throws on a duplicate key.
		/// </summary>
		private void ReloadLanguage(LanguageData data)
		{
			m_Translations.Clear();

			foreach (KeyValuePair<int, string> result in data.Translations())
			{
				m_Translations.Add(result.Key, result.Value);
			}
		}

		public void LoadLanguageFromServer(SystemLanguage language, OnLoadComplete callback)
		{

			// On this path the callback is never invoked.
			if (m_ServerData == null)
			{
				LogError(string.Format("Server data has not been set. Cannot download file for {0}.", language.ToString()));
				return;
			}

			if (m_Repository == null)
				m_Repository = new LanguageRepository();

			LogMessage(string.Format("Attempting to load translations for {0}.", language.ToString()));

			if (m_Repository.ContainsLanguage(language))
			{
				LogMessage(string.Format("Local copy found for {0}, checking if out of date.", language.ToString()));

				var languageServerData = m_ServerData.GetLanguageServerData(language);

				if (languageServerData != null)
				{
					HttpRequestHelper.GetHeaders(languageServerData.url, (HttpHeaderResponse response) =>
					{
						var lastModifiedDate = response.GetLastModifiedDate();

						// Dates are compared when the header request succeeded or returned no
						// date. If the cached stamp is equal to or newer than the server's, the
						// cache is loaded. A newer server date, or no server date, triggers a new
						// download. A failed request that still carries a date loads the cache.
						if (response.success || lastModifiedDate == null)
						{

							var localLastModified = m_Repository.LanguageLastModified(language);

							if (localLastModified != null && lastModifiedDate != null && localLastModified >= lastModifiedDate)
							{
								LogMessage(string.Format("Local copy for {0} is up to date.", language.ToString()));
								LoadLanguage(m_Repository.LoadLanguage(language), callback);
							}
							else
							{
								LogMessage(string.Format("Local copy for {0} is out of date.", language.ToString()));
								DownloadLanguage(m_ServerData.GetLanguageServerData(language), callback);
							}
						}
						else
						{
							LogError(string.Format("Could not retrieve last modified date for {0}.", language.ToString()));
							LoadLanguage(m_Repository.LoadLanguage(language), callback);
						}
					});
				}
				else
				{
					LogError(string.Format("Could not retrieve last modified date for {0}.", language.ToString()));
					LoadLanguage(m_Repository.LoadLanguage(language), callback);
				}
			}
			else
			{
				LogMessage(string.Format("No local copy found for {0}.", language.ToString()));
				DownloadLanguage(m_ServerData.GetLanguageServerData(language), callback);
			}
		}

		/// <summary>
		/// Downloads with progress reporting. On success the bytes are cached and then loaded back
		/// from the cache file. On failure it applies the cached pack for the device language,
		/// which may differ from data.language or not exist, in which case LoadLanguage reports
		/// false.
		/// </summary>
		private void DownloadLanguage(LanguageServerData data, OnLoadComplete callback)
		{
			LogMessage(string.Format("Initiating download for {0}", data.language.ToString()));

			HttpRequestHelper.GetBytes(data.url, BroadcastDownloadProgress, (HttpBytesResponse response) =>
			{
				if (response.success)
				{
					var date = response.GetLastModifiedDate();
					LogMessage(string.Format("Download success for {0}", data.language.ToString()));
					m_Repository.AddLanguage(data.language, response.bytes, date);
					LoadLanguage(m_Repository.LoadLanguage(data.language), callback);
				}
				else
				{
					LogError("Could not download language. Attemping to use fallback language.");
					LoadLanguage(m_Repository.LoadLanguage(deviceLanguage), callback);
				}
			});
		}

		private void BroadcastDownloadProgress(float progress)
		{
			if (onLoadProgress != null) onLoadProgress(progress);
		}

		/// <summary>
		/// Merges rather than replaces: matching IDs are overwritten and IDs present only in the
		/// old table remain. Null data logs an error and reports false. In both cases, when a
		/// callback is given, a final progress of 1.0 is broadcast before it is called.
		/// </summary>
		public void LoadLanguage(LanguageData data, OnLoadComplete callback)
		{

			if (data != null)
			{
				using (var enumerator = data.Translations().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						var result = enumerator.Current;

						if (m_Translations.ContainsKey(result.Key))
						{
							m_Translations[result.Key] = result.Value;
						}
						else
						{
							m_Translations.Add(result.Key, result.Value);
						}

					}
				}

				LogMessage(string.Format("Language {0} is loaded and ready to use.", data.language.ToString()));

				if (callback != null)
				{
					BroadcastDownloadProgress(1.0f);
					callback(true);
				}
			}
			else
			{
				LogError("Could not load language, data is null.");

				if (callback != null)
				{
					BroadcastDownloadProgress(1.0f);
					callback(false);
				}
			}
		}

		/// <summary>
		/// After this call every lookup misses and returns GetMissingString.
		/// </summary>
		public void UnloadLanguage()
		{
			m_Translations.Clear();
		}

		public string GetString(string groupName, string key)
		{
			if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(groupName))
				return string.Empty;

			// Example: if group "menu" is registered as 3, key "title" looks up the hash of
			// "3/title". An unregistered group gives the hash of "-1/title".
			return GetString(LanguageData.ConvertToTranslationID(m_GroupIDs.GetIDForName(groupName), key));
		}

		/// <summary>
		/// A key with no group: its ID is the string hash of the key itself.
		/// </summary>
		public string GetString(string key)
		{
			return GetString(LanguageData.ConvertToTranslationID(key));
		}

		/// <summary>
		/// A miss is logged and returns "&lt;MISSING&gt;" in debug builds and an empty string
		/// otherwise.
		/// </summary>
		public string GetString(int translationID)
		{
			if (!m_Translations.ContainsKey(translationID))
			{
				LogError(string.Format("Could not find translation for key {0}.", translationID));
				return GetMissingString();
			}

			return m_Translations[translationID];
		}

		private string GetMissingString()
		{
			return Debug.isDebugBuild ? "<MISSING>" : string.Empty;
		}

		/// <summary>
		/// Nothing is logged when no Logger was injected, and LogError behaves the same way.
		/// </summary>
		private void LogMessage(string message)
		{
			if (m_Logger != null)
				m_Logger.LogMessage(message, "LocalizationManager");
		}

		private void LogError(string message)
		{
			if (m_Logger != null)
				m_Logger.LogError(message, "LocalizationManager");
		}
	}
}
