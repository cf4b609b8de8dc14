/*
 * Shows the saved game speed as a button sprite, and on each click advances the speed, tracks the
 * change, saves it and refreshes the sprite. Start loads the shared GameSettingData from the
 * injected GameData. OnClickSpeed picks the next value and hands it to UpdateGameSpeed, which
 * writes and persists it.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections.Generic;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
	public class SettingGameSpeedToggle: MonoBehaviour
	{
		[SerializeField]
		private Sprite 	_sprFast;
		[SerializeField]
		private Sprite 	_sprMedium;
		[SerializeField]
		private Sprite 	_sprSlow;
		[SerializeField]
		private Button 	_btnSpeed;
		
		[Inject]
		private App.Core.Data.GameData _gameData;
		private GameSettingData _gameSetting;
		[Inject]
		private LanvaTia.App.Core.Event.GameEventManager       _eventManager;


		private bool		_bFistOpen = true;
		
		void Start()
		{
			_bFistOpen = true;
			
			_gameSetting 			= _gameData.GetGlobalData<GameSettingData> ();
			setSpriteSpeed(_gameSetting.gameSpeed);
			_bFistOpen = false;
		}

		public void OnClickSpeed()
		{
			int gameSpeed;
			// Wraps from Fast back to Slow and otherwise takes the next number, so the cycle
			// follows the numeric order of GameSpeed.
			if(_gameSetting.gameSpeed == GameSpeed.Fast)
			{
				gameSpeed = (int)GameSpeed.Slow;
			}
			else
			{
				gameSpeed = (int)_gameSetting.gameSpeed +1;
			}

			UpdateGameSpeed(gameSpeed);
		}

		private void UpdateGameSpeed(int gameSpeed)
		{

			if (_bFistOpen == false)
			{
				// Tracked before the assignment so that oldValue still holds the previous speed.
				_eventManager.Track(686664806, new Dictionary<string, string>()
				{
					{"oldValue",  _gameSetting.gameSpeed.ToString()},
					{"newValue",  ((GameSpeed)gameSpeed).ToString()}

				});
			}
			_gameSetting.gameSpeed = (GameSpeed)gameSpeed;
			_gameData.SaveGlobalData ();


			setSpriteSpeed(_gameSetting.gameSpeed);

		}

		void setSpriteSpeed(GameSpeed gameSpeed)
		{
			switch (gameSpeed)
			{
				case GameSpeed.Slow:
					_btnSpeed.image.sprite = _sprSlow;
					break;
				case GameSpeed.Normal:
					_btnSpeed.image.sprite = _sprMedium;
					break;
				case GameSpeed.Fast:
					_btnSpeed.image.sprite = _sprFast;
					break;
			}
		}


	}
}
