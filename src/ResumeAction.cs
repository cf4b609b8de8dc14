/*
 * Resumes play after a round. After 0.1 s it refreshes the hand view, starts the fan shuffle and
 * snaps the fan back to local Y 0, undoing the -3 offset set by RoundCompleteAction. One second
 * later it finishes the state.
 */
using Zenject;
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using LanvaTia.CardEngine;

using Hearts;

using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;

using LanvaTia.GameKit.Match;

using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;

public class ResumeAction : BaseGameAction
{
    public PlayerView playerView;
    public FanView fanView;

    public override void OnSetup()
    {
       
    }

    public override void OnStateEnter()
    {
        DOTween.Sequence()
            .AppendInterval(0.1f)
            .AppendCallback(() =>
            {
                playerView.OnHandContentsChanged();

                fanView.StartAnimSuffle();

                // A zero-duration tween, so the fan moves immediately.
                fanView.transform.DOLocalMoveY(0,0);
            })
            .AppendInterval(1.0f)
            .AppendCallback(() =>
            {
                FinishState();
            });
    }
}
