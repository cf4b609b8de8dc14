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
		/// The ID is the string hash of "group/key", for example "3/title". This hash is not
		/// guaranteed to be the same across runtimes, so stored IDs must come from the same
		/// runtime.
		/// </summary>
		public static int ConvertToTranslationID(int groupID, string key)
		{
			return string.Format("{0}/{1}", groupID, key).GetHashCode();
		}
	}
}
