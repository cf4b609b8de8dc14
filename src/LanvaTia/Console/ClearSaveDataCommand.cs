/*
 * Wipes saved progress in two steps. It first deletes the profile stored under "default" through
 * GameData, then removes every PlayerPrefs key, so both stores start empty.
 */
using System;
using UnityEngine;
using LanvaTia.App.Core.Data;
using Zenject;

namespace LanvaTia.Console
{
	[Category("Data")]
	[Alias("Clear save data")]
	public class ClearSaveDataCommand : DebugConsoleCommand
	{
		[Inject]
		private GameData _gameData;

		public ClearSaveDataCommand()
		{
		}

		public override void Execute(string[] args)
		{
			_gameData.DeleteProfileData("default");
			PlayerPrefs.DeleteAll();
		}

		public override string HelpInfo()
		{
			return "Clear save data";
		}
	}
}
