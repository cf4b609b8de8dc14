/*
 * Game-state action that finishes as soon as it is entered; on finish it reports the
 * loading-finished event, passing the current game as data.
 */
using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;
using Zenject;

// Entry point for game elements initialization (initialization) in-game state machine
public class StartAction : BaseGameAction
{
    public GameController controller;
    [Inject]
    private GameEventManager _eventManager;
    public override void OnSetup()
    {
    }

    public override void OnStateEnter()
    {
        FinishState();
    }

    public override void OnStateFinish()
    {
     _eventManager.Track(what: EventNames.GAME_LOADING_FINISH, data: Game);
    }
}
