using System.Collections.Generic;
using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;
using Zenject;

public class TrickCompleteAction : BaseGameAction
{
    public PlayCardAnim playCardAnim;
    public List<BasePlayerView> players;
    public ShootTheMoonAnimation shootTheMoonAnim;
    [Inject]
    private GameEventManager _event;
    public override void OnSetup()
    {
        // Handlers are attached once in setup and never removed.
        Game.Players.ForEach(p => p.onTrickWon += OnTrickWon);
        Game.Players.ForEach(p => p.onShootTheMoon += OnShootTheMoon);
    }

    public override void OnStateEnter()
    {
    }

    public void OnTrickWon(TrickPlayer player)
    {
        playCardAnim.TrickWon(player);
        // Assigned after TrickWon, so TrickWon must not complete synchronously or FinishState is
        // missed.
        playCardAnim.onTrickComplete = FinishState;
#if ENABLE_DEBUG_CONSOLE
        // The console's shoot-the-moon cheat: while set, the seat it names shoots the moon on each trick.
        if (UnityEngine.PlayerPrefs.GetInt(LanvaTia.Console.ShotTheMoonPlayerCommand.CHEAT_ENABLE_SHOT_THE_MOON) == 1)
        {
            Game.GetPlayerAtIndex(UnityEngine.PlayerPrefs.GetInt(LanvaTia.Console.ShotTheMoonPlayerCommand.CHEAT_ENABLE_SHOT_THE_MOON_PLAYER_INDEX)).TriggerShootTheMoon();
        }
#endif
    }

    public void OnShootTheMoon(TrickPlayer player)
    {
        // Replaces the FinishState callback so the moon animation plays first; this relies on the
        // moon event firing after onTrickWon.
        playCardAnim.onTrickComplete = ShootTheMoon;
    }

    public void ShootTheMoon()
    {
        // Set before StartAnim so an immediate end still reaches FinishState.
        shootTheMoonAnim.onAnimEnd = FinishState;
        shootTheMoonAnim.StartAnim();

        _event.Track(what: EventNames.GAME_SHOOT_THE_MOON, data: Game);
    }
}
