/*
 * Spawns one MatchResultOpponentController card per result entry except the one with PlayerIndex 0
 * and slides the cards in with staggered delays. Once every card has arrived, it plays each card's
 * StartAnimation in turn, waiting while that card reports IsAnimating. This view's IsAnimating
 * stays true from Init until the last card finishes or SkipAnimation runs.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.GameKit.Match;
using Zenject;

public class MatchResultOpponentView : MonoBehaviour {
    [SerializeField]
    private MatchResultOpponentController _prefabOpponentView = null;

    [SerializeField]
    private List<Vector3> _opponentShowPosition = new List<Vector3>() { Vector3.zero, Vector3.zero, Vector3.zero };
    [SerializeField]
    private List<Vector3> _opponentStartPosition = new List<Vector3>() { Vector3.zero, Vector3.zero, Vector3.zero };
    [SerializeField]
    private float _showAnimationDuration = 0.5f;
    [SerializeField]
    private float _delayShowAnimation = 0.5f;
    [SerializeField]
    private float _totalAnimationDurationForEachOpponent = 2f;

    private List<MatchResultOpponentController> _opponentViews = new List<MatchResultOpponentController>();

    [Inject]
    private DiContainer _container = null;

    private bool _hasInit = false;

    private bool _isAnimating = false;
    public bool IsAnimating {
        get { return _isAnimating; }
    }

    /// <summary>
    /// Counts cards whose slide-in tween has completed; Init resets it.
    /// </summary>
    private int _animationCompletion = 0;
    public void Init(List<MatchPlayerResult> result) {
        _animationCompletion = 0;
        int index = 0;
        float delayShow = 0;
        _isAnimating = true;
        EndOfmatchSceneController endOfmatchSceneController = FindObjectOfType<EndOfmatchSceneController>();
        // index counts only spawned cards, so both position lists need one entry per opponent.
        foreach (MatchPlayerResult opponent in result) {
            if (opponent.PlayerIndex == 0) {
                continue;
            }
            MatchResultOpponentController newOpponentView = Instantiate(_prefabOpponentView);
            // Injection happens before Initialize because Initialize reaches the injected services
            // through InitReward.
            _container.InjectGameObject(newOpponentView.gameObject);
            newOpponentView.transform.SetParent(transform);
            newOpponentView.transform.localPosition = _opponentStartPosition[index];
            newOpponentView.transform.localScale = Vector3.one;
            newOpponentView.transform.localEulerAngles = Vector3.zero;
            // Each card's delay is 0.15s later than the previous one: with the defaults the cards
            // start moving at 0.5s, 0.65s and 0.8s.
            newOpponentView.moveTween = newOpponentView.transform
                .DOLocalMove(_opponentShowPosition[index], _showAnimationDuration)
                .SetEase(Ease.OutCubic)
                .SetDelay(_delayShowAnimation + delayShow)
                .OnComplete(() => {
                    // Counts arrivals; WaitForAnimation waits for all of them.
                    _animationCompletion++;
            });
            newOpponentView.Initialize(opponent);
            index++;
            delayShow += 0.15f;
            _opponentViews.Add(newOpponentView);
        }

        StartCoroutine(WaitForAnimation());

        _hasInit = true;
    }

    protected IEnumerator WaitForAnimation() {
        yield return new WaitWhile(() => {
            // Waits until every spawned card has arrived at its show position.
            return _animationCompletion < _opponentViews.Count;
        });
        // Cards animate strictly one at a time, in spawn order.
        foreach (MatchResultOpponentController item in _opponentViews) {
            item.StartAnimation();
            yield return new WaitWhile(() => {
                return item.IsAnimating;
            });
        }
        _isAnimating = false;
    }

    protected IEnumerator WaitAndStartAnimation(float waitDuration, MatchResultOpponentController opponentView) {
        yield return new WaitForSeconds(waitDuration);
        opponentView.StartAnimation();
    }

    /// <summary>
    /// Polls once per frame until Init has run, then performs the deferred skip.
    /// </summary>
    protected IEnumerator WaitForInitialize() {
        while (!_hasInit) {
            yield return null;
        }
        SkipAnimation();
        _isAnimating = false;
        yield break;
    }

    public void SkipAnimation() {
        // A skip requested before Init is deferred rather than dropped.
        if (!_hasInit) {
            StartCoroutine(WaitForInitialize());
            return;
        }

        // Stops WaitForAnimation so that no further card starts its animation after the skip.
        StopAllCoroutines();

        foreach (MatchResultOpponentController opponentView in _opponentViews) {
            opponentView.SkipAnimation();
        }
        _isAnimating = false;
    }
}
