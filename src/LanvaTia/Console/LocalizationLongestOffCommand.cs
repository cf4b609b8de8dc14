/*
 * Counterpart of the On command. It deletes the "isEnableLongestCharacter" PlayerPrefs key rather
 * than writing 0, then calls PlayerPrefs.Save so the removal persists.
 */
using UnityEngine;
using LanvaTia.App.Localization;
using Zenject;

namespace LanvaTia.Console
{
	[Category("Feature", "Localization longest")]
	[Alias("Off")]
	internal class LocalizationLongestOffCommand : DebugConsoleCommand
	{
		[Inject]
		LocalizationManager _localizationManager;

		public override void Execute(string[] args) 
        {
			PlayerPrefs.DeleteKey("isEnableLongestCharacter");
			PlayerPrefs.Save();
		}

		public override string HelpInfo()
		{
			return "'localization longest . on/off' to activate longest character";
		}
	}
}
