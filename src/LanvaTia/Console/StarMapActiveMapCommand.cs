/*
 * Debug console command that makes the star map whose Id matches the Id field the current one:
 * maps before it in the models list are finished, it and later maps are reset, and the profile is
 * saved. HelpInfo reports whether Id matches a map and lists every map id.
 */
using System;
using Zenject;
using UnityEngine;

using LanvaTia.Console;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.StarMap;
using LanvaTia.GameKit.InventoryManagement;

namespace LanvaTia.Console
{
    [Category("StarMap")]
    [Alias("Active Map")]
	public class StarMapActiveMapCommand : DebugConsoleCommand
	{
		[Inject] PlayerStorage _inventory;
		[Inject] StarMapSystem _starMap;
		[Inject] GameData _gameData;
		public string Id;
		
		public override void Execute(string[] args)
		{
			var map = _starMap.models.Find(m => string.Compare(m.Id, Id) == 0);
			// A missing map is only logged and no map is changed.
			if (map == null)
			{
				Debug.LogErrorFormat("Can't Find Map {0}", Id);
				return;
			}

			var mapIndex = _starMap.models.IndexOf(map);

			// With maps A, B, C, D and Id C, mapIndex is 2, so A and B get Finish while C and D
			// get Reset.
			for(int index = 0; index < _starMap.models.Count; index++)
			{
				var m = _starMap.models[index];
				if(index < mapIndex)
				{
					m.Finish();
				}
				else if(index >= mapIndex)
				{
					m.Reset();
				}
			}
			

			_gameData.SaveProfileData();
		}

		public override string HelpInfo()
		{
			var message = string.Empty;
			var map = _starMap.models.Find(m => string.Compare(m.Id, Id) == 0);
			if(map == null)
			{
				message += string.Format("\n<color=#ff0000ff>ID : {0} NOT AVAILABLE </color>", Id);
			}
			else
			{
				message += string.Format("\n<color=#00ff00ff>ID : {0} AVAILABLE </color>", Id);
			}

			message += "\nList ID :";
			// Each id is followed by ", ", including the last one.
			_starMap.models.ForEach(m => message +=string.Format("{0}, ", m.Id));
			return message;
		}
	}
}
