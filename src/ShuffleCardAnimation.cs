using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using LanvaTia.App.Core.Data;
using Zenject;

/// <summary>
/// The deck shown at the start of a round: it rises, splits into groups, each group is shuffled
/// back with a random offset and tilt, the cards are dealt and the deck leaves the screen. Timings
/// come from SpeedConfig.cardShuffle; OnShuffleCardFinish is called at the end.
/// </summary>
public class ShuffleCardAnimation : MonoBehaviour
{
    public Transform deck;
    public List<Transform> groups = new List<Transform>();
    public float outOfScreenY = -10f;

    public Action OnShuffleCardFinish;

    [Inject]
    private GameData _gameData;

    private Sequence _sequence;

    public void StartAnim()
    {
        _sequence.Kill();
        var config = _gameData.SpeedConfig().cardShuffle;

        deck.localPosition = Vector3.zero;
        foreach (var group in groups)
        {
            group.localPosition = Vector3.zero;
            group.localRotation = Quaternion.identity;
        }

        _sequence = DOTween.Sequence();
        _sequence.Append(deck.DOLocalMoveY(config.showOffsetY, config.showTime));
        _sequence.AppendInterval(config.waitBetweenState);

        int count = Mathf.Min(config.numCardGroup, groups.Count);
        for (int i = 0; i < count; i++)
        {
            float x = (i - (count - 1) * 0.5f) * config.separateDistance;
            Tweener separate = groups[i].DOLocalMove(new Vector3(x, 0, 0), config.separateTime);
            if (i == 0)
                _sequence.Append(separate);
            else
                _sequence.Join(separate);
        }
        _sequence.AppendInterval(config.waitBetweenState);

        for (int i = 0; i < count; i++)
        {
            var offset = new Vector3(0, config.yOffsetRange.Random(), 0);
            _sequence.Append(groups[i].DOLocalMove(offset, config.shuffleEachCardTime));
            _sequence.Join(groups[i].DOLocalRotate(new Vector3(0, 0, config.rotationOffsetRange.Random()), config.shuffleEachCardTime));
        }
        _sequence.AppendInterval(config.waitBetweenState);

        _sequence.AppendInterval(config.dealCardMoveTime);
        _sequence.Append(deck.DOLocalMoveY(outOfScreenY, config.cardOutOfScreenMoveTime));
        _sequence.OnComplete(() =>
        {
            if (OnShuffleCardFinish != null)
            {
                OnShuffleCardFinish();
            }
        });
    }
}
