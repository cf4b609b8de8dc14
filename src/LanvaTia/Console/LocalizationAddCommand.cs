/*
 * Console command that reads Number as a string, parses it with int.Parse when not empty, and
 * branches on whether the value is positive.
 */
using UnityEngine;
using LanvaTia.App.Localization;
using Zenject;

namespace LanvaTia.Console
{
	[Category("Feature")]
	[Alias("Localization add")]
	internal class LocalizationAddCommand : DebugConsoleCommand
	{
		[Inject]
		LocalizationManager _localizationManager;

		public string Number;

		public override void Execute(string[] args) 
        {
			if( !string.IsNullOrEmpty( Number ) )
			{
                // int.Parse throws FormatException on non-numeric text.
                int num = int.Parse(Number);
                if (num > 0)
				{
				}
			}
		}

		public override string HelpInfo()
		{
			return "'localization add . [number]' to add number of characters into text, number must be positive!!!";
		}
	}
}
