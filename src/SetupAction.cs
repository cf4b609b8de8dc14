using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;
using Zenject;
using LanvaTia.CardEngine;


// Entry point for game loading (initialization) in-game state machine
public class SetupAction : BaseGameAction
{
    /// <summary>
    /// Nothing to prepare; the state only passes control on.
    /// </summary>
    public override void OnSetup()
    {
    }

    /// <summary>
    /// Finishes immediately so the state machine continues to the next state.
    /// </summary>
    public override void OnStateEnter()
    {
        FinishState();
    }
}
