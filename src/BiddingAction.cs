/*
 * Bidding state action whose hooks are empty, so entering it only does the base class work of
 * binding and pausing the game.
 */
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

public class BiddingAction : BaseGameAction
{
    public override void OnSetup()
    {
       
    }

    public override void OnStateEnter()
    {
       
    }
}
