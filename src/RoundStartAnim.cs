using DG.Tweening;
using TMPro;
using UnityEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;
using Zenject;

/// <summary>
/// The round banner: shows the round number, then hides again. Starting it tells the listeners a
/// round has begun (table talk, crash keys), with the game as data.
/// </summary>
public class RoundStartAnim : MonoBehaviour
{
    private const int StartRoundEventId = -442728045;

    public Transform banner;
    public TextMeshProUGUI roundNumber;
    public float scaleTime = 0.3f;
    public float showTime = 2.5f;

    [Inject]
    private GameEventManager _gameEvent;

    public void StartRound(CardGameManager game)
    {
        roundNumber.text = game.RoundNumber.ToString();
        banner.gameObject.SetActive(true);
        banner.localScale = Vector3.zero;
        DOTween.Sequence()
            .Append(banner.DOScale(1f, scaleTime))
            .AppendInterval(showTime)
            .Append(banner.DOScale(0f, scaleTime))
            .OnComplete(() => banner.gameObject.SetActive(false));

        _gameEvent.Track(StartRoundEventId, game);
    }
}
