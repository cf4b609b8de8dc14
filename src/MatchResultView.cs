using System.Collections;
using UnityEngine;

/// <summary>
/// A page of the end-of-match scroll view: the players' results (page 0) or one reward. The chain
/// step lasts while the shown view animates.
/// </summary>
public class MatchResultView : MatchResultAnimChain
{
    [SerializeField]
    private MatchResultOpponentView _opponentView;
    [SerializeField]
    private MatchResultRewardView _rewardView;

    public MatchResultOpponentView OpponentView
    {
        get { return _opponentView; }
    }

    public MatchResultRewardView RewardView
    {
        get { return _rewardView; }
    }

    private bool IsOpponentPage
    {
        get { return _opponentView.gameObject.activeSelf; }
    }

    public void SetActiveOpponentView()
    {
        _opponentView.gameObject.SetActive(true);
        _rewardView.gameObject.SetActive(false);
    }

    public void SetActiveRewardView()
    {
        _opponentView.gameObject.SetActive(false);
        _rewardView.gameObject.SetActive(true);
    }

    /// <summary>
    /// The opponents' cards already run from OpponentView.Init; only a reward page starts here.
    /// </summary>
    public override void StartAnimate()
    {
        if (!IsOpponentPage)
        {
            _rewardView.StartAnimation();
        }
    }

    public override IEnumerator OnAnimate()
    {
        while (IsOpponentPage ? _opponentView.IsAnimating : _rewardView.IsAnimating)
        {
            yield return null;
        }
    }

    public override void EndChain()
    {
        if (IsOpponentPage)
        {
            _opponentView.SkipAnimation();
        }
        else
        {
            _rewardView.SkipAnimation();
        }
    }
}
