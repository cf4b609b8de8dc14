/*
 * Fills the win-condition labels from a serialized list of EndOfGameConfig entries and keeps a
 * toggle group in step with the saved index into that list. Awake writes each label and then
 * selects the saved index. The six handlers map their toggles to indices 0 to 5, and
 * UpdateGameWinCondition tracks the old and new entries, stores the index in the shared
 * GameSettingData and saves it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.TrickBasedCardGame;
using TMPro;
using LanvaTia.App.Core.Data.V1;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Localization;
using LanvaTia.App.Core.Event;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
	public class SettingGameWinConditionToggle: MonoBehaviour
	{
		[SerializeField]
		private List<TextMeshProUGUI>	_conditionLabels;

		[Inject]
		private GameData _gameData;
		private GameSettingData _gameSetting;
        [Inject]
        private LanvaTia.App.Core.Event.GameEventManager       _eventManager;
        [Inject]
        private LocalizationManager _localization;

        [SerializeField]
		private ToggleGroup _groupToggle;

		private CardGameData	_cardGameData;
		[SerializeField]
		private List<EndOfGameConfig>  _endOfGameConfigs;

		private bool		_bFistOpen = true;

		void Awake () 
		{
			_bFistOpen = true;

			_gameSetting 			= _gameData.GetGlobalData<GameSettingData> ();
			_cardGameData 			= _gameData.GetGlobalData<CardGameData> ();

			// update label showing 

			int indexLabel = 0;
			// With no labels, Awake returns here before selecting a toggle and before clearing
			// _bFistOpen, so later changes are not tracked.
			if (_conditionLabels == null)
				return;
			if (_conditionLabels.Count == 0)
				return;
			
			// Pairs configs with labels by position and stops when either list runs out, so 6
			// configs and 4 labels fill 4 labels.
			foreach(EndOfGameConfig config in _endOfGameConfigs)
			{
				_conditionLabels[indexLabel].text = GetWinConditionContent(config);

				indexLabel++;

				if (indexLabel >= _conditionLabels.Count)
					break;
				
			}

			// Selects by child position, so the saved index must line up with the order of the
			// toggles under _groupToggle.
			_groupToggle.SetToggleOnAtIndex(_gameSetting.endOfGameConfigIndex);

			_bFistOpen = false;


		}


		public void OnToggleWinScore_50(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameWinCondition(0);
			}
		}
		
		public void OnToggleWinScore_100(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameWinCondition(1);
			}
		}
		public void OnToggleWinScore_150(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameWinCondition(2);
			}
		}

		public void OnToggleWinRound_3(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameWinCondition(3);
			}
		}
		
		public void OnToggleWinRound_5(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameWinCondition(4);
			}
		}
		public void OnToggleWinRound_10(bool isOn)
		{
			if( isOn ) {
				this.UpdateGameWinCondition(5);
			}
		}



		private void UpdateGameWinCondition(int winCondition)
		{
            _cardGameData = _gameData.GetGlobalData<CardGameData>();

			if (_bFistOpen == false)
			{
				// Both lookups index _endOfGameConfigs, so the saved index and winCondition must
				// lie within that list. Tracking runs before the index is overwritten.
				_eventManager.Track(-68944726, new Dictionary<string, object>()
				{
					{"oldValue",  _endOfGameConfigs[_gameSetting.endOfGameConfigIndex]},
					{"newValue",  _endOfGameConfigs[winCondition]}
					
				});
			}

            _gameSetting.endOfGameConfigIndex = winCondition;
            _gameData.SaveGlobalData();
        }

		private string GetWinConditionContent(LanvaTia.TrickBasedCardGame.EndOfGameConfig config)
		{
			int value = config.value;
			string labelContent = string.Empty;

			if (config.winCondition == EndOfGameConfig.WinCondition.Score)
			{
				// A value of 0 or 1 uses one localized string and any other value uses another, so
				// a Score config of 100 gives "100 " followed by the second string.
				if(config.value == 0 || config.value == 1)
				{
					labelContent = _localization.GetString(762720246);
				}
				else
				{
					labelContent = _localization.GetString(-404553670);
				}
			}
			else if (config.winCondition == EndOfGameConfig.WinCondition.Round)
			{
				if(config.value == 0 || config.value == 1)
				{
					labelContent = _localization.GetString(-536424460);
				}
				else
				{
					labelContent = _localization.GetString(-1703698376);
				}
			}
			
			return string.Format("{0} {1}", value.ToString(),  labelContent );
		}

	}
}
