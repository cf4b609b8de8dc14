/*
 * Drives the music and sound on/off buttons from the shared GameSettingData. Start mirrors each
 * saved flag into a 0/1 counter and draws both buttons. OnMusic and OnSound each flip their
 * counter, write the flag back, save, pass it to the AudioManager and redraw the button, tracking
 * the change once Start has finished.
 */
using UnityEngine; 
using Zenject;
using LanvaTia.App.Core.Sound;
using LanvaTia.App.Core.Event;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using TMPro;
using LanvaTia.App.Localization;
using System.Collections.Generic;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
    public class SettingSoundToggle : MonoBehaviour
	{
		private GameSettingData _gameSetting;

		[SerializeField]
		private Button _btnSound;
		
		[SerializeField]
		private Button _btnMusic;
		
		[SerializeField]
		private GameObject _onMusicObj;
		
		[SerializeField]
		private GameObject _offMusicObj;
		
		[SerializeField]
		private GameObject _onSoundObj;
		
		[SerializeField]
		private GameObject _offSoundObj;
		
		
		[SerializeField]
		private TextMeshProUGUI		_txtSound;
		
		[SerializeField]
		private TextMeshProUGUI		_txtMusic;


		[Inject]
		private GameData _gameData;
		[Inject]
		private AudioManager _audioManager;
		[Inject]
		private GameEventManager _eventManager;
		[Inject]
        private LocalizationManager _localizationManager;

		/// <summary>
		/// These 0/1 copies of musicEnable and soundEnable are what the handlers flip and derive
		/// the saved flags from, so they must stay in step with _gameSetting.
		/// </summary>
		private int 		valueMusic;
		private int 		valueSound;

		private bool		_bFistOpen = true;

		void Start()
		{
			_bFistOpen = true;

			_gameSetting 			= _gameData.GetGlobalData<GameSettingData> ();
			
			valueMusic = _gameSetting.musicEnable ? 1 : 0;
			valueSound = _gameSetting.soundEnable ? 1 : 0;
			
			SetStatusButton(_gameSetting.musicEnable, _btnMusic, _txtMusic, _onMusicObj, _offMusicObj);
			SetStatusButton(_gameSetting.soundEnable, _btnSound, _txtSound, _onSoundObj, _offSoundObj);

			_bFistOpen = false;
		}
		
		public void OnMusic()
		{
			if(_bFistOpen == false)
			{
				// Tracked before the flip, so newValue is the state about to be set: with music on
				// (valueMusic 1), oldValue is True and newValue is False.
				_eventManager.Track(-170028932, new Dictionary<string, string>()
				                    {
					{"oldValue",  _gameSetting.musicEnable.ToString()},
					{"newValue",  (valueMusic == 0).ToString()}
					
				});
			}

			valueMusic = valueMusic == 0 ? 1 : 0;
			_gameSetting.musicEnable = valueMusic == 1;
			_gameData.SaveGlobalData ();
			
			_audioManager.SetMusicEnable(_gameSetting.musicEnable );
			
			SetStatusButton(_gameSetting.musicEnable, _btnMusic, _txtMusic, _onMusicObj, _offMusicObj);
		}

		/// <summary>
		/// Empty handlers; OnMusic and OnSound carry the toggle behavior.
		/// </summary>
		public void ToggleMusic()
		{

		}

		public void ToggleSound()
		{

		}
		
		public void OnSound()
		{
			if(_bFistOpen == false)
			{
				_eventManager.Track(-596280750, new Dictionary<string, string>()
				{
					{"oldValue",  _gameSetting.soundEnable.ToString()},
					{"newValue",  (valueSound == 0).ToString()}
					
				});
			}

			valueSound = valueSound == 0 ? 1 : 0;
			_gameSetting.soundEnable = valueSound== 1;
			_gameData.SaveGlobalData ();
			
			_audioManager.SetSoundEnable(_gameSetting.soundEnable );
			
			SetStatusButton(_gameSetting.soundEnable, _btnSound, _txtSound, _onSoundObj, _offSoundObj);
		}

		/// <summary>
		/// Shows objOn and hides objOff when enabled, does the reverse when disabled, and sets the
		/// label from one of two localized strings.
		/// </summary>
		private void SetStatusButton(bool isEnable, Button btn, TextMeshProUGUI txt, GameObject objOn, GameObject objOff)
		{
			if (!isEnable)
			{
				objOn.SetActive(false);
				objOff.SetActive(true);
				txt.text = _localizationManager.GetString(1190274948);
			}
			else
			{
				objOn.SetActive(true);
				objOff.SetActive(false);
				txt.text = _localizationManager.GetString(-792888022);
			}
		}
	}
}
