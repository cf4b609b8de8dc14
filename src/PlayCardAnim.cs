/*
 * Animates a played card travelling from its owner's seat into the trick area and, once a trick is
 * won, gathers every player's card to the winner's seat. Each animation ends by invoking a public
 * callback, onPlayCardComplete or onTrickComplete, which callers assign to resume the game flow.
 * Seat positions come from the serialized Seat component, and every duration comes from the speed
 * config in GameData, so changing game speed retimes both animations.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;
 using System;
using LanvaTia.App.Core.Event;
using LanvaTia.CardEngine;
using LanvaTia.TrickBasedCardGame;

public class PlayCardAnim : MonoBehaviour {
    #region Anim Play Move Card
    [Header("Anim Play Move Card")]
    [SerializeField] Ease _ease;
    [SerializeField] Seat _seat;
    [SerializeField] PlayMakerFSM _gameFsm;
    [Inject] LanvaTia.App.Core.Data.GameData _gameData;
    [Inject] GameEventManager _gameEvent;
    [Inject] ModuleManager _module;

    /// <summary>
    /// Single-delegate callback; when it is null the completion is not reported, so it must be
    /// assigned before PlayCard runs.
    /// </summary>
    public Action onPlayCardComplete;
    public Action onTrickComplete;

    public void PlayCardComplete()
    {
        if (onPlayCardComplete != null)
            onPlayCardComplete();
    }
    public void TrickComplete()
    {
        if (onTrickComplete != null)
            onTrickComplete();
    }

    public void PlayCard(CardGameManager game, TrickPlayer player, Card card)
    {
        _gameEvent.Track(EventName.PlayerDropCard);
        var seat = _seat.GetSeat(player);
        CardView cardView = seat.CardView;
        float time = _gameData.SpeedConfig().cardPlay.time;
        cardView.gameObject.SetActive(true);
        cardView.SetCard(card);
        Sequence sq = DOTween.Sequence();
        // The player at index 0 gets no travel tween: the card snaps to the local origin with zero
        // rotation, and the sequence stays empty.
        if (player.GetIndex() == 0)
        {
            cardView.transform.localPosition = Vector3.zero;
            cardView.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            // Other players' cards start at their seat's world position and slide to the parent's
            // local origin, so the card view's parent marks the trick-area spot.
            cardView.transform.position = seat.pos.position;
            sq.Append(cardView.transform.DOLocalMove(Vector3.zero, time).SetEase(_ease));
            if (player.GetIndex() != 0)
            {
                cardView.transform.localEulerAngles = Vector3.zero;
                // Rotation runs as a separate tween beside the sequence, driving the z angle from
                // the seat's rot value to 0 over the same time; a seat rot of 90 turns the card
                // upright as it arrives.
                DOTween.To(() => seat.rot, f => { cardView.transform.localEulerAngles = Vector3.forward * f; }, 0, time).SetEase(_ease);
            }
        }

        sq.OnComplete(() =>
        {
            // If this card is the one recorded as breaking hearts, completion waits until the
            // hearts-breaking dialog hides; otherwise it is reported as soon as the sequence
            // completes.
            if (string.CompareOrdinal(game.RoundData.cardBeenBroken, card.UniqueID) == 0) //Hearts broken animation
            {
                _module.Show(Dialogs.HeartsBreakingAnimation).OnHide(() =>
                {
                    PlayCardComplete();
                });
            }
            else
            {
                if (game.GetCardPlayingAnimType(card.UniqueID) == CardPlayingAnimType.HighlightSuit)
                {
                    PlayCardComplete();
                }
                else
                {
                    PlayCardComplete();
                }
            }
        });

        sq.Play();
    }
    #endregion

    #region Anim Play Trick Won
    public void TrickWon(TrickPlayer player)
    {
        Seat.PlayerSeat seat = _seat.GetSeat(player);
        // The collection point lies 20% of the way from the trick-area parent toward the winner's
        // seat; a parent at x 0 and a seat at x 10 give x 2.
        Vector3 posColCard = Vector3.Lerp(seat.CardView.transform.parent.position, seat.seat.position, 0.2f);
        Sequence sq = DOTween.Sequence();
        float delay = _gameData.SpeedConfig().trickWon.delay;
        float collectCard = _gameData.SpeedConfig().trickWon.collectCard;
        float moveToSeat = _gameData.SpeedConfig().trickWon.moveToSeat;
        // No card moves until the configured delay has elapsed.
        sq.AppendInterval(delay).OnComplete(() =>
        {
            _gameEvent.Track(EventName.PlayerWinTrick);
            foreach (Seat.PlayerSeat s in _seat.players)
            {
                if (s.player != player)
                {
                    // Each losing card gets a z offset of (its seat index + 1) × 0.1, so seat
                    // index 2 sits 0.3 deeper and no two cards share a depth.
                    Vector3 offset = Vector3.forward * (_seat.players.IndexOf(s) + 1) * 0.1f;
                    // Integer Random.Range excludes its maximum, so the tilt is 10 to 29 degrees.
                    Vector3 rotate = Vector3.forward * UnityEngine.Random.Range(10, 30);
                    Vector3 posFinal = posColCard + offset;
                    s.CardView.transform.DOMove(posFinal, collectCard).SetEase(Ease.Linear);
                    s.CardView.transform.DORotate(rotate, collectCard);
                }
            }
            // The winner's card lands on the collection point with no offset, and its completion,
            // not the other cards', starts the second phase; all of these moves share the
            // collectCard duration.
            seat.CardView.transform.DOMove(posColCard, collectCard).OnComplete(() =>
              {
                  foreach (Seat.PlayerSeat s in _seat.players)
                  {
                      // The second phase keeps the same per-seat offsets, now relative to the
                      // winner's seat, with the winner's own card at zero.
                      Vector3 offset = s.player != player ? Vector3.forward * (_seat.players.IndexOf(s) + 1) * 0.1f : Vector3.zero;
                      Vector3 posEndNull = seat.seat.position + offset;
                      s.CardView.transform.DOMove(posEndNull, moveToSeat).SetEase(_ease);
                  }
                  // Waits an interval equal to moveToSeat, the same duration as the moves above,
                  // before reporting the trick complete.
                  DOTween.Sequence().AppendInterval(moveToSeat).OnComplete(() =>
                      {
                          TrickComplete();
                      });
              });
        });

    }
    #endregion

    public void ShootTheMoon(TrickPlayer player)
    {

    }
}
