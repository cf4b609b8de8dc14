/*
 * Global data listing the per-language localization download entries.
 */
using System.Collections.Generic;
using LanvaTia.App.Localization;

namespace LanvaTia.App.Core.Data
{
    [Manifest, DontSave]
	public class LocalizationData : IGlobalData
	{
		public List<LanguageServerData> languages;
	}
}
