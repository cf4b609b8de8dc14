using DG.Tweening;
using UnityEngine;

/// <summary>
/// Scoreboard emphasis: the title pulses, then the last round's label and scores pulse one after
/// another. ObjectLastRound is filled by the scroll view (round label first, then one per player).
/// </summary>
public class ScoreboardAnim : MonoBehaviour
{
    public enum StateAnim
    {
        Title,
        LastRound
    }

    public GameObject TitleAnimation;
    public GameObject StartAnimPosition;
    public GameObject[] ObjectLastRound = new GameObject[0];
    public Vector3 punch = new Vector3(0.2f, 0.2f, 0.2f);
    public float punchTime = 0.3f;

    private Sequence _sequence;

    public void AnimReset()
    {
        _sequence.Kill();
        TitleAnimation.transform.localScale = Vector3.one;
        foreach (var item in ObjectLastRound)
        {
            if (item != null)
                item.transform.localScale = Vector3.one;
        }
    }

    public void StateAnimtion(StateAnim state)
    {
        _sequence.Kill();
        _sequence = DOTween.Sequence();
        switch (state)
        {
            case StateAnim.Title:
                _sequence.Append(TitleAnimation.transform.DOPunchScale(punch, punchTime));
                _sequence.OnComplete(() => StateAnimtion(StateAnim.LastRound));
                break;
            case StateAnim.LastRound:
                foreach (var item in ObjectLastRound)
                {
                    if (item != null)
                        _sequence.Append(item.transform.DOPunchScale(punch, punchTime));
                }
                break;
        }
    }
}
