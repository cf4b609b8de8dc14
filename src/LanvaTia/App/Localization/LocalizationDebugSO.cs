/*
 * ScriptableObject holding a debug switch and a debug language. LoadInstance fetches it by a fixed
 * name from Resources and returns null when no such asset exists.
 */
using UnityEngine;


using LanvaTia.App.Core.Data;

namespace LanvaTia.App.Localization
{
	public class LocalizationDebugSO : ScriptableObject
	{
		private const string FILE_NAME = "LocalizationDebugSO";

		[SerializeField]
		public bool debugEnabled = false;

		[SerializeField]
		public SystemLanguage debugLanguage = SystemLanguage.English;

		public static LocalizationDebugSO LoadInstance()
		{
			return Resources.Load<LocalizationDebugSO>(FILE_NAME);
		}
	}
}
