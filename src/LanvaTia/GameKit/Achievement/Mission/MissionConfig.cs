/*
 * Global mission data: starting mission IDs, mission definitions, an active-mission count and a
 * localization group key, tagged with Manifest attributes. The argument to Localization's
 * ManifestLocalize attribute matches the name of the LocalizationGroup field.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.Achievement.Mission
{
	[Manifest]
	[DontSave]
	public class MissionConfig : IGlobalData
	{
		public List<string>    firstMissions = new List<string>();
		public List<Mission>   mission       = new List<Mission>();
		public int             NumActiveMission;

		[ManifestLocalizeGroup]
		public string LocalizationGroupKey;
	}

	public class MissionLocalizedParams
	{
		[ManifestLocalizeGroup]
		public string LocalizationGroup;
		[ManifestId]
		[ManifestLocalize("LocalizationGroup")]
		public string Localization;
		public bool   EnableLocalization;
	}
}
