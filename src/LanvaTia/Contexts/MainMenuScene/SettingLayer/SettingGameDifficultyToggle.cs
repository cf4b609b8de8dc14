/*
 * Binds a three-way difficulty toggle group to the stored game setting. Awake selects the toggle
 * that matches the saved difficulty. Each handler, when its toggle turns on, saves its difficulty
 * and, outside that first setup, tracks an event with the old and new values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
    public class SettingGameDifficultyToggle : MonoBehaviour
    {
        [Inject] GameData _gameData;
        GameSettingData _gameSetting;
        [Inject]
        GameEventManager _eventManager;

        [SerializeField]
        private ToggleGroup _groupToggle;

        /// <summary>
        /// Stays true while Awake sets the initial toggle, so any handler fired then saves without
        /// tracking.
        /// </summary>
        bool _bFistOpen = true;

        void Awake()
        {
            _bFistOpen = true;
            _gameSetting = _gameData.GetGlobalData<GameSettingData>();
            _groupToggle.SetToggleOnAtIndex((int)_gameSetting.gameDifficult);
            _bFistOpen = false;
        }

        public void OnToggleGameDifficulty_Easy(bool isOn)
        {
            // Each handler acts only when its toggle turns on, so turning a toggle off changes
            // nothing.
            if (isOn) UpdateGameDifficult((int)Hearts.AI.CardGameAI.BaseDifficulty.EASY);
        }
        public void OnToggleGameDifficulty_Normal(bool isOn)
        {
            if (isOn) UpdateGameDifficult((int)Hearts.AI.CardGameAI.BaseDifficulty.MEDIUM);
        }
        public void OnToggleGameDifficulty_Hard(bool isOn)
        {
            if (isOn) UpdateGameDifficult((int)Hearts.AI.CardGameAI.BaseDifficulty.HARD);
        }

        void UpdateGameDifficult(int gameDifficult)
        {
            if (!_bFistOpen)
            {
                // The old value is read before the assignment below overwrites it. A change from
                // EASY to HARD tracks oldValue EASY and newValue HARD.
                _eventManager.Track(-543619332, new Dictionary<string, string>()
                {
                    {"oldValue",_gameSetting.gameDifficult.ToString()},
                    {"newValue",((Hearts.AI.CardGameAI.BaseDifficulty)gameDifficult).ToString()}
                });
            }

            _gameSetting.gameDifficult = (Hearts.AI.CardGameAI.BaseDifficulty)gameDifficult;
            _gameData.SaveGlobalData();
        }
    }
}
