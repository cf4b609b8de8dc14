/*
 * Init must run before StartAnimation or SkipAnimation, since both read the stored reward.
 * StartAnimation builds one DOTween sequence: a pop-in scale, then a callback that applies the won
 * or not-won look, then a hold, after which IsAnimating turns false. SkipAnimation kills that
 * sequence and the tweens it spawned and jumps straight to the final look. Only a won gem reward
 * drives the shared bank roll, which it first resets to the old balance.
 */
using DG.Tweening;
using Hearts.Config;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.VirtualGoods;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// One reward page of the end-of-match screen: icon, quantity and message of a rank, grand-prize or
/// addition reward. It pops in; a won gem reward counts up the bank roll, a reward not won is
/// faded and crossed out. It stays on screen for EndGameRewardDuration.
/// </summary>
public class MatchResultRewardView : MonoBehaviour
{
    [SerializeField]
    private CanvasGroup _groupReward;
    [SerializeField]
    private Image _imgRewardIcon;
    [SerializeField]
    private TextMeshProUGUI _labelRewardQuantity;
    [SerializeField]
    private TextMeshProUGUI _labelRewardMessage;
    [SerializeField]
    private GameObject _failedReceiveIcon;
    [SerializeField]
    private float _fadeValueWhenFailedToReceiveReward = 0.35f;
    [SerializeField]
    private float _showDuration = 0.5f;

    [Inject]
    private GameData _gameData;
    [Inject]
    private GameItemDatabase _itemDatabase;

    private MatchRewardData _reward;
    /// <summary>
    /// Kept so that SkipAnimation can kill the running sequence.
    /// </summary>
    private Sequence _seq;

    /// <summary>
    /// The result page polls this flag and waits while it is true.
    /// </summary>
    public bool IsAnimating { get; private set; }

    public void Init(MatchRewardData reward, int index)
    {
        _reward = reward;
        _imgRewardIcon.sprite = _itemDatabase.GetCurrencyIcon(reward.RewardType);
        _labelRewardQuantity.text = reward.RewardQuantity.ToString();
        _labelRewardMessage.text = reward.RewardMessage;
        // Alpha 1 undoes any earlier fade, and zero scale is the starting point of the pop-in
        // tween.
        _groupReward.alpha = 1f;
        _groupReward.transform.localScale = Vector3.zero;
        _failedReceiveIcon.SetActive(false);
    }

    public void StartAnimation()
    {
        IsAnimating = true;
        EndOfMatchBankRollController bankRoll = FindObjectOfType<EndOfMatchBankRollController>();
        // The string comparison is exact and case-sensitive. A gem reward that was not won does
        // not touch the bank roll.
        bool isGem = _reward.HasWinReward && _reward.RewardType == "Gem";
        if (isGem)
        {
            // Setting the old balance up front gives the later count-up a value to rise from.
            bankRoll.SetBankValue(_reward.PlayerMoneyOld, 0);
        }

        _seq = DOTween.Sequence();
        _seq.Append(_groupReward.transform.DOScale(Vector3.one, _showDuration).SetEase(Ease.OutBack));
        // Runs once the scale-up ends. The fade it starts is a separate tween that is not in _seq,
        // so killing _seq alone would not stop it.
        _seq.AppendCallback(() =>
        {
            if (!_reward.HasWinReward)
            {
                _groupReward.DOFade(_fadeValueWhenFailedToReceiveReward, _showDuration);
                _failedReceiveIcon.SetActive(true);
            }
            else if (isGem)
            {
                bankRoll.MoveDown();
                // The second argument is the gain. For example, an old balance of 100 and a new
                // one of 150 pass 50.
                bankRoll.UpdateBankRoll(_reward.PlayerMoneyNew, _reward.PlayerMoneyNew - _reward.PlayerMoneyOld);
            }
        });
        // Keeps IsAnimating true for the configured time after the pop-in.
        _seq.AppendInterval(_gameData.GetGlobalData<VisualConfig>().endOfMatch.EndGameRewardDuration);
        _seq.OnComplete(() => IsAnimating = false);
    }

    public void SkipAnimation()
    {
        _seq.Kill();
        // Stops the fade started in the callback, which the sequence kill does not reach. The next
        // line stops the scale tween.
        _groupReward.DOKill();
        _groupReward.transform.DOKill();
        _groupReward.transform.localScale = Vector3.one;
        if (!_reward.HasWinReward)
        {
            _groupReward.alpha = _fadeValueWhenFailedToReceiveReward;
            _failedReceiveIcon.SetActive(true);
        }
        IsAnimating = false;
    }
}
