/*
 * Links in-game UI to a PlayMaker state machine. Buttons open the scoreboard and settings dialogs,
 * while exit and tutorial checks go out as FSM events. Save helpers flip profile flags and persist
 * them. A hidden gesture toggles the debug console menu after three taps, each within a second of
 * the last.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;
using System.Collections;
using UnityEngine;
using LanvaTia.App.Core.Event;
using Zenject;
using LanvaTia.Contexts.MainMenuScene;
using System;
using LanvaTia.Contexts.MainMenuScene.SettingLayer;
using Hearts.UI.GenericDialog;
using LanvaTia.App.Localization;
using LanvaTia.Console;
using LanvaTia.GameKit.InventoryManagement;
using System.Collections.Generic;
using TMPro;
using HighlightingSystem;
using LanvaTia.CardEngine;
using DALLAREL.TwoPlayerUi;

public class GameController : MonoBehaviour {

    [Inject] GameData           _gameData;
    [Inject] AdvertisementManager _adManager;
    [SerializeField] PlayMakerFSM _fsm;

    [Inject] DialogManager      _dialog;
    [Inject] LocalizationManager _localization;

    [Inject] PlayerStorage      _playerStorage;
    [Inject] ModuleManager      _modules;

    public Action onTutorialFinish;


    void Start()
    {
        _modules.HideStaticBackground(true);
    }

    public void ClearGameData()
    {
        // Only the activeGame flag is cleared; the rest of the saved game stays in the profile.
        TrickBasedCardGameSaveData saveData = _gameData.GetProfileData<TrickBasedCardGameSaveData>();
        saveData.activeGame = false;
        _gameData.SaveProfileData();
    }

    public void SetPlayTutorial(bool value)
    {
        PlayerRecordData saveData = _gameData.GetProfileData<PlayerRecordData>();
        saveData.isPlayTutorialBefore = value;
        _gameData.SaveProfileData();
    }

    public bool CheckAvailablePlaySession()
    {
        return _adManager.CheckAvailablePlaySession();
    }

    public void CheckTutorial()
    {
        _fsm.SendEvent("CHECK_TUTORIAL");
    }

    public void TutorialFinish()
    {
        if (onTutorialFinish != null)
        {
            onTutorialFinish();
        }
    }

    public void OnClickShowScoreBoard()
    {
        _dialog.Show(Dialogs.Scoreboard, ScoreboardLayer.TypeTitle.PLayGame);
    }

    public void OnClickInGameSetting()
    {
        var settingLayer = _dialog.Show(Dialogs.InGameSetting);
        // Only the ExitGame hide mode leads to the leave-game confirmation; other ways of closing
        // do nothing further.
        settingLayer.OnHide<SettingLayer.HideMode>(hideMode => { if (hideMode == SettingLayer.HideMode.ExitGame) { ShowConfirmLeaveGame(); }; });
    }

    public void ShowConfirmLeaveGame()
    {
        // The confirm callback exits; the numeric ids are localization keys resolved when the
        // dialog is shown.
        _dialog.ShowConfirmDialog(_localization.GetString(292729542),
                _localization.GetString(1505115455),
                null,
                _localization.GetString(-1571533435),
                _localization.GetString(-82209433),
                () => { ExitGame(); },
                true);
    }

    public void ExitGame()
    {
        _fsm.SendEvent("EXIT_TO_MAIN_MENU");
    }

    // ===============
    //  CHEAT & CONSOLE
    // ===============
    
    protected int cheatClickCounter;
    /// <summary>
    /// The timer is restarted on every tap, so taps must come less than a second apart or
    /// cheatClickCounter falls back to zero.
    /// </summary>
    protected Coroutine coroutineCheatClick;

    public void ShowCheatPanel()
    {
        ++cheatClickCounter;

        if (coroutineCheatClick != null)
            StopCoroutine(coroutineCheatClick);
        coroutineCheatClick = StartCoroutine(WaitCancelCheatClick());

        // The third quick tap toggles the console menu and stops the timer. Taps at 0s, 0.5s and
        // 0.9s open it, while a gap longer than 1s after the second tap resets the count first.
        if (cheatClickCounter >= 3)
        {
            cheatClickCounter = 0;
            StopCoroutine(coroutineCheatClick);
            if (Console != null)
            {
                if (Console.menuView.IsDisplayed)
                {
                    Console.menuView.Dismiss();
                }
                else
                {
                    Console.menuView.ShowCategory("In game", "Game result");
                }
            }
        }
        else if (cheatClickCounter == 1)
        {
            // A single tap while the menu is open closes it and zeroes the count.
            if (Console != null)
            {
                if (Console.menuView.IsDisplayed)
                {
                    Console.menuView.Dismiss();
                    cheatClickCounter = 0;
                }
            }
        }
    }

    DebugConsoleView Console
    {
        get
        {
            // A console whose GameObject is inactive counts as absent, so taps then only count.
            if (DebugConsoleView.Instance != null && DebugConsoleView.Instance.gameObject.activeSelf)
                return DebugConsoleView.Instance;
            return null;
        }
    }

    IEnumerator WaitCancelCheatClick()
    {
        // The reset runs only if no further tap arrives within one second.
        yield return new WaitForSeconds(1);
        cheatClickCounter = 0;
        Debug.Log("Cancel cheat click");
    }
}
