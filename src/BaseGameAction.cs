/*
 * Base class for PlayMaker state actions that drive a card game. On entering a state it reads the
 * game manager from the global FSM variable "GameMgr", pauses the game and calls the OnStateEnter
 * hook; FinishState later runs the OnStateFinish hook and unpauses it. Subclasses call
 * RequiredInput to wait for one kind of input from the local player. The handler runs the callback
 * once for that input and then detaches itself.
 */
using System;
using Zenject;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using LanvaTia.CardEngine;

using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;

using LanvaTia.GameKit.Match;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

public class BaseGameAction : FsmStateAction
{   
    private CardGameManager _game;
    private TrickPlayer.InputType _requiredInputType;
    private Action _onRequiredInput;

    //-----------------------------------

    public CardGameManager Game
    {
        get { return _game; }
    }

    public TrickPlayer LocalPlayer
    {
        // The player at index 0 is treated as the local player, so every input wait here listens
        // only to that player.
        get { return _game.Players[0]; }
    }

    //-----------------------------------

    public void Setup(CardGameManager game)
    {
        _game = game;
        OnSetup();
    }

    public override void OnEnter()
    {
        // Exceptions from the hooks are logged here rather than thrown out of the PlayMaker
        // callback.
        try
        {
            CardGameManager game = (CardGameManager)FsmVariables.GlobalVariables.GetFsmObject("GameMgr").Value;
            // Reference comparison makes Setup and OnSetup run on the first entry, while _game is
            // still null, and when a different manager is stored, not on every entry.
            if (!object.ReferenceEquals(game, _game))
            {
                Setup(game);
            }

            Game.Pause();

            OnStateEnter();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void FinishState()
    {
        try
        {
            // Detaches the handler in case the state finishes before the awaited input arrives.
            LocalPlayer.onInputRequired -= LocalInputRequired;

            OnStateFinish();
			 _game.Unpause();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
    }

    public void RequiredInput(TrickPlayer.InputType inputType, Action onRequiredInput)
    {
        LocalPlayer.onInputRequired += LocalInputRequired;

        _requiredInputType = inputType;
        _onRequiredInput = onRequiredInput;
    }
    
    void LocalInputRequired(TrickPlayer.InputType inputType)
    {
        // Other input types are ignored and the handler stays attached, so it keeps waiting for
        // the required type.
        if (inputType == _requiredInputType)
        {
            LocalPlayer.onInputRequired -= LocalInputRequired;

            if (_onRequiredInput != null)
            {
                _onRequiredInput();
            }
        }
    }
    
    public virtual void OnSetup()
    {
        
    }
    
    public virtual void OnStateEnter()
    {
        
    }

    public virtual void OnStateFinish()
    {
        
    }
}
