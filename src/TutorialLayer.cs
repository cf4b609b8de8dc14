/*
 * Dialog that steps through tutorial slides, showing one phase object per enabled step and playing
 * the matching Slide animation. TutorialManager numbers steps from 1, while _currentStep indexes
 * _tutorialPhase from 0. On the last enabled step the Close button replaces the Next button.
 * Closing reports through game events whether the end was reached, then tells the PlayMaker FSM
 * that the tutorial is finished.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.Utilities;
using Zenject;
using Zenject.Internal;
using Hearts.UI.GenericDialog;
using LanvaTia.App.Localization;

public class TutorialLayer : BaseDialog
{
    private const int NextButtonEventId = -908706184;
    private const int LaunchGameEventId = -1613925672;
    private const int CloseGameEventId = -908551932;

    public AnimationCharacter animationCharacter;

    public GameObject _tutorialWindows;
    public List<GameObject> _tutorialPhase;
    public GameObject _buttonNext;
    public GameObject _buttonClose;
    public PlayMakerFSM _fsm;

    [Inject]
    protected DialogManager _dialogMgr = null;
    [Inject]
    protected LocalizationManager _localization = null;
    [Inject]
    protected TutorialManager _tutorialManager = null;
    [Inject]
    protected GameEventManager _gameEvent = null;

    private GameObject _currentPhase;

    /// <summary>
    /// -1 means no slide has been shown yet; Close resets it so the next OnShow starts at the first
    /// slide.
    /// </summary>
    private int _currentStep = -1;

    public override void OnShow(params object[] args)
    {
        _tutorialWindows.SetActive(true);
        NextStep();
    }

    public void NextStep()
    {
        int highestStep = _tutorialManager.HighestTutorialStep;

        TutorialData tutorialData = null;
        bool isEnd = false;
        // Advances past disabled steps. Example with highestStep 3 and step 2 disabled: from index
        // 0, the next call moves to 1, finds step 2 disabled, moves to 2 and shows the third
        // slide. One more call reaches 3 and closes.
        while (tutorialData == null && !isEnd)
        {
            _currentStep++;
            // Before TutorialManager has loaded its data, HighestTutorialStep is 0, so the first
            // call closes at once without reading step data.
            if (_currentStep >= highestStep)
            {
                isEnd = true;
                break;
            }

            tutorialData = _tutorialManager.GetDataWithStep(_currentStep + 1);
            if (!tutorialData.enable)
            {
                tutorialData = null;
            }
        }

        if (isEnd)
        {
            Close();
            return;
        }

        if (_currentStep < highestStep)
        {
            if (_currentPhase != null)
            {
                _currentPhase.SetActive(false);
            }

            _currentPhase = _tutorialPhase[_currentStep];
            _currentPhase.SetActive(true);

            animationCharacter.PlayAnimation("Slide" + (_currentStep + 1), true);
        }

        // At the last index, highestStep - 1, the Close button replaces the Next button.
        if (_currentStep == highestStep - 1)
        {
            _buttonNext.SetActive(false);
            _buttonClose.SetActive(true);
        }
        else
        {
            _buttonNext.SetActive(true);
            _buttonClose.SetActive(false);
        }

        // Tracked for every slide shown, including the first one from OnShow.
        _gameEvent.Track(NextButtonEventId, null);
    }

    public void Close()
    {
        int highestStep = _tutorialManager.HighestTutorialStep;
        // Reaching the last slide counts as launching the game, including when NextStep ran past
        // the end; closing earlier is tracked as a close.
        if (_currentStep >= highestStep - 1)
        {
            _gameEvent.Track(LaunchGameEventId, null);
        }
        else
        {
            _gameEvent.Track(CloseGameEventId, null);
        }

        _currentStep = -1;
        _fsm.SendEvent("TUTORIAL_FINISHED");
        Hide();
    }
}
