/*
 * Holds the per-language download entries and answers lookups over them: the entry for a language,
 * whether a language has one, and which language is the default.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using LanvaTia.App.Core.Data;

namespace LanvaTia.App.Localization
{
	public class LocalizationServerData
	{
		public List<LanguageServerData> languages = new List<LanguageServerData>();

		public void AddLanguage(LanguageServerData language)
		{
			languages.Add(language);
		}

		public LanguageServerData GetLanguageServerData(SystemLanguage language)
		{
			// The first entry with that language wins, and the result is null when none matches.
			var match = languages.FirstOrDefault(element => element.language == language);
			return match;
		}

		public bool IsLanguageSupported(SystemLanguage language)
		{
			return GetLanguageServerData(language) != null;
		}

		public SystemLanguage GetDefaultLanguage()
		{
			var match = languages.FirstOrDefault(element => element.isDefault);
			// Falls back to English when no entry is flagged, whether or not English has an entry.
			return match != null ? match.language : SystemLanguage.English;
		}
	}

	public class LanguageServerData
	{
		[ManifestId]
		public SystemLanguage language;
		[ManifestId]
		public bool isDefault;
		public string url;

		public LanguageServerData() { }

		public LanguageServerData(SystemLanguage language, bool isDefault, string url)
		{
			this.language = language;
			this.isDefault = isDefault;
			this.url = url;
		}
	}
}
