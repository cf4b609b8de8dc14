/*
 * Console command that stores 1 under the PlayerPrefs key "isEnableLongestCharacter" and calls
 * PlayerPrefs.Save so the value is written at once. The injected LocalizationManager is not called
 * here.
 */
using UnityEngine;
using LanvaTia.App.Localization;
using Zenject;

namespace LanvaTia.Console
{
	[Category("Feature", "Localization longest")]
	[Alias("On")]
	internal class LocalizationLongestCommand : DebugConsoleCommand
	{
		[Inject]
		LocalizationManager _localizationManager;

		public override void Execute(string[] args) 
        {
			PlayerPrefs.SetInt("isEnableLongestCharacter", 1);
			PlayerPrefs.Save();
		}

		public override string HelpInfo()
		{
			return "'localization longest . on/off' to activate longest character";
		}
	}
}
