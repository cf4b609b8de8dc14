using System.Collections.Generic;

using UnityEngine;

namespace LanvaTia.App.Localization
{
	public class LanguageData : ScriptableObject
	{
		[SerializeField, HideInInspector]
		public SystemLanguage language = SystemLanguage.Unknown;

		[SerializeField, HideInInspector]
		public List<int> translationIDs = new List<int>();

		[SerializeField, HideInInspector]
		public List<string> translationValues = new List<string>();

		/// <summary>
		/// Pairs the two lists by index, so translationValues must be at least as long as
		/// translationIDs.
		/// </summary>
		public IEnumerable<KeyValuePair<int, string>> Translations()
		{
			for (int i = 0; i < translationIDs.Count; i++)
			{
				yield return new KeyValuePair<int, string>(translationIDs[i], translationValues[i]);
			}
		}

		/// <summary>
		/// The ID is the string hash of "group/key", for example "3/title".
		/// </summary>
		public static int ConvertToTranslationID(int groupID, string key)
		{
			return ConvertToTranslationID(string.Format("{0}/{1}", groupID, key));
		}

		/// <summary>
		/// The ID of a key, alone or as "group/key": a string hash (h * 31 + c over the characters) that
		/// is the same on every runtime, used to look texts up in the language pack.
		/// </summary>
		public static int ConvertToTranslationID(string key)
		{
			int hash = 0;
			foreach (char c in key)
				hash = unchecked(hash * 31 + c);
			return hash;
		}
	}
}
