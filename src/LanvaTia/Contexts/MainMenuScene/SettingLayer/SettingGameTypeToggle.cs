/*
 * Keeps a two-toggle group in step with the saved game type string, with "Classic" at child 0 and
 * "Omnibus" at child 1. Awake selects the matching toggle. Each handler, when its toggle turns on,
 * stores the new string in the shared GameSettingData, saves it and tracks the change once startup
 * has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections.Generic;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
	public class SettingGameTypeToggle: MonoBehaviour
	{
		[Inject]
		private App.Core.Data.GameData _gameData;
		private GameSettingData _gameSetting;

        [Inject]
        private LanvaTia.App.Core.Event.GameEventManager       _eventManager;

        [SerializeField]
		private ToggleGroup _groupToggle;

		private bool		bFirstOpen = true;
		
		void Awake () 
		{
			bFirstOpen = true;

			_gameSetting 			= _gameData.GetGlobalData<GameSettingData> ();

			// Any other stored value leaves the toggles as they are.
			if(_gameSetting.gameType == "Classic")
			{
				_groupToggle.SetToggleOnAtIndex(0);
			}
			else if(_gameSetting.gameType == "Omnibus")
			{
				_groupToggle.SetToggleOnAtIndex(1);
			}
			
			bFirstOpen = false;
		}


		public void OnToggleGameType_Classic(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameType(0);
			}
		}
		
		public void OnToggleGameType_Omnibus(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameType(1);
			}
		}


		private void UpdateGameType(int gameType)
		{
			string oldValue = _gameSetting.gameType;
			string newValue = string.Empty;

			if (gameType == 0)
			{
				_gameSetting.gameType = "Classic";
				_gameData.SaveGlobalData ();
			}
			else if (gameType == 1)
			{
				_gameSetting.gameType = "Omnibus";
				_gameData.SaveGlobalData ();
			}
			
			// Setting isOn in Awake raises the toggles' change events, so a handler can run during
			// Awake. The save still happens then, but tracking is skipped.
			if(bFirstOpen)
				return;

			newValue = _gameSetting.gameType;
			_eventManager.Track(-393452741, new Dictionary<string, string>()
			{
				{"newValue",  newValue},
				{"oldValue",  oldValue}
				
			});
		}
	}
}
