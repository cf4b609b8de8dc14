/*
 * Drives one opponent's card on the end-of-match results screen. Initialize fills in the name and
 * chat text, the 1-based rank with its English ordinal suffix, and the first reward's icon and
 * quantity. StartAnimation then plays a reaction on the character, slides the rank group into
 * place and pops in the reward. After the pop-in, a card without a win reward fades and shows a
 * cross. A gem or chest reward spawns a spinning copy of the icon that flies to a scene control
 * point, then updates the bank roll or hands off to the reward manager, and IsAnimating stays true
 * until that flight finishes so a caller can wait on it.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;
using LanvaTia.App.Core.AssetManagement;

/// <summary>
/// Initialize must run before StartAnimation or SkipAnimation, since both read _result and the
/// reward flag that Initialize sets.
/// </summary>
public class MatchResultOpponentController : MonoBehaviour{
    #region General
    [Header("General")]
    [SerializeField]
    private TextMeshProUGUI _labelChat = null;
    [SerializeField]
    private TextMeshProUGUI _labelName = null;
    #endregion


    #region Rank
    [Header("Rank")]
    [SerializeField]
    private GameObject _iconRankFirst = null;
    [SerializeField]
    private GameObject _iconRankNormal = null;
    [SerializeField]
    private TextMeshProUGUI _labelRank = null;
    [SerializeField]
    private TextMeshProUGUI _labelRankSuperscript = null;
    #endregion


    #region Reward
    [Header("Reward")]
    [SerializeField]
    private CanvasGroup _groupReward = null;
    [SerializeField]
    private TextMeshProUGUI _labelReward = null;
    [SerializeField]
    private Image _imgRewardIcon = null;
    [SerializeField]
    private TextMeshProUGUI _labelRewardQuantity = null;
    [SerializeField]
    private Transform _groupRewardDetail = null;
    #endregion

    #region Rank group
    [Header("Rank group")]
    [SerializeField]
    private Transform _rankGroup = null;
    [SerializeField]
    private Vector3 _rankGroupFirstShowPosition = Vector3.zero;
    [SerializeField]
    private Vector3 _rankGroupFinalShowPosition = Vector3.zero;
    #endregion

    #region UI Elements
    [SerializeField]
    private float _fadeValueWhenFailedToReceiveReward = 0.35f;
    [SerializeField]
    private float _rankGroupMoveDownDuration = 0.5f;
    #endregion

    #region Cross
    [Header("Cross")]
    [SerializeField]
    private Image _failedReceiveIcon = null;
    [SerializeField]
    private float _failedReceiveMoveYDownDistance = 20f;
    [SerializeField]
    private float _failedReceiveFadeInDuration = 0.3f;
    [SerializeField]
    private float _failedReceiveMoveDownDuration = 0.5f;
    #endregion

    #region User Bank Roll
    [Header("User Bank Roll")]
    [SerializeField]
    private EndOfMatchBankRollController _bankRoll = null;
    [SerializeField]
    private EndOfMatchControlPoint _gemFlyFinalPosition = null;
    #endregion

    #region Animation config
    [Header("Animation config")]
    [SerializeField]
    private float _waitForShowRewardDuration = 2f;
    #endregion

    /// <summary>
    /// Target for the chest flight; it is not serialized, so Start is the only place it is set,
    /// from the control point flagged as the chest position.
    /// </summary>
    private EndOfMatchControlPoint _chestFlyFinalPosition;

    [SerializeField]
    private AnimationCharacter _character;

    private MatchPlayerResult _result;
    /// <summary>
    /// True when the first reward is a gem or a chest; set by InitReward and used after the pop-in
    /// to choose the fly branch.
    /// </summary>
    private bool _flagFlyAnim = false;

    #region DI
    [Inject]
    private GameData _gameData = null;
    [Inject]
    private GameEventManager _gameEvent = null;
    [Inject]
    private RewardManager _rewardManager = null;
    [Inject]
    private PlayerStorage _playerStorage = null;
    [Inject]
    private AssetManager _assetManager = null;
    [Inject]
    private GameItemDatabase _itemDatabase = null;
    #endregion

    /// <summary>
    /// Public so the spawning view can store the card's slide-in tween here and SkipAnimation can
    /// complete it.
    /// </summary>
    public Tween moveTween;
    /// <summary>
    /// seq moves the rank group and rewardSeq shows and resolves the reward; both start together
    /// when StartAnimation builds them and are kept so SkipAnimation can complete them.
    /// </summary>
    private Sequence seq;
    private Sequence rewardSeq;

    /// <summary>
    /// Overwrites the serialized bank roll and gem target with objects found in the scene. Each
    /// control point not flagged as the chest position replaces the gem target, so with several of
    /// them the last one in the returned array wins, and with none the serialized value stays.
    /// </summary>
    private void Start() {
        _bankRoll = FindObjectOfType<EndOfMatchBankRollController>();
        EndOfMatchControlPoint[] controlPoints = FindObjectsOfType<EndOfMatchControlPoint>();
        foreach (EndOfMatchControlPoint controlPoint in controlPoints) {
            if (controlPoint.IsChestControlPosition)
                _chestFlyFinalPosition = controlPoint;
            else
                _gemFlyFinalPosition = controlPoint;
        }   
    }

    private bool _isAnimating;
    public bool IsAnimating {
        get { return _isAnimating; }
    }
    /// <summary>
    /// Injected services must already be in place, because InitReward queries the reward manager.
    /// </summary>
    public void Initialize(MatchPlayerResult result) {
        _result = result;

        if (result.AIBundle != null) {
            _character.LoadAnim(result.AIBundle.skeletonCharacter);
            _character.gameObject.AddComponent<AlphaFollower>();
        }

        _labelName.text = result.PlayerName;
        _labelChat.text = result.PlayerMessage;

        // Rank is zero-based: Rank 0 shows "1", the first-place icon and "st"; Rank 2 shows "3"
        // and "rd" with the normal icon.
        bool isRankOne = result.Rank == 0;
        _iconRankFirst.SetActive(isRankOne);
        _iconRankNormal.SetActive(!isRankOne);
        _labelRank.text = (result.Rank + 1).ToString();
        _labelRankSuperscript.text = GetRankOrdinalByRank(result.Rank + 1);

        // Only the first bundle entry is displayed; a null or empty bundle still goes through
        // InitReward(null) so the reward group is hidden.
        if (result.RewardBundle != null && result.RewardBundle.Count > 0) {
            InitReward(result.RewardBundle[0]);
        } else {
            InitReward(null);
        }

        // Starts the rank group at its first position so StartAnimation can slide it to the final
        // one.
        _rankGroup.localPosition = _rankGroupFirstShowPosition;

        // WaitAndShowReward reaches yield break without ever yielding a value, so its body runs
        // right here: the chat label is hidden and the rank group shown before Initialize returns.
        StartCoroutine(WaitAndShowReward());
    }

    public void StartAnimation() {
        if (_character != null) {
            _character.PlayAnimation(_result.Rank == 0 ? "Positive Reaction" : "Negative Reaction");
        }
        // With no reward entry _isAnimating is never set, so IsAnimating stays false and a waiting
        // caller moves on once the reaction has started.
        if (_result.RewardBundle != null && _result.RewardBundle.Count > 0) {
            _isAnimating = true;
            MatchRewardData reward = _result.RewardBundle[0];
            // Resets the bank roll to the pre-reward amount with no change, so the later
            // UpdateBankRoll counts up from it.
            if (reward.RewardType == "Gem") {
                _bankRoll.SetBankValue(reward.PlayerMoneyOld, 0);
            }
            
            // The two sequences run side by side: the rank group starts moving at 0.4s, the reward
            // group pops in at 0.3s, and the outcome is resolved at 1.05s (0.3 + 0.75).
            seq = DOTween.Sequence();
            rewardSeq = DOTween.Sequence();
            seq.AppendInterval(0.4f);
            seq.Append(_rankGroup.DOLocalMove(_rankGroupFinalShowPosition, _rankGroupMoveDownDuration).SetEase(Ease.OutCirc));
            rewardSeq.AppendInterval(0.3f);
            rewardSeq.AppendCallback(() => {
                _gameEvent.Track(EventId.POPUP_SHOW, null);
                _groupReward.gameObject.SetActive(true);
                _labelReward.transform.localScale = Vector3.zero;
                // OutBack with an overshoot of 5 bounces well past full size; the detail group
                // follows 0.15s after the label.
                _labelReward.transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack, 5f);
                _groupRewardDetail.localScale = Vector3.zero;
                _groupRewardDetail.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutBack, 5f).SetDelay(0.15f); ;
            });
            rewardSeq.AppendInterval(0.75f);
            rewardSeq.AppendCallback(() => {
                // Only the fly branches keep _isAnimating set, until their completion callbacks.
                _isAnimating = _result.HasWinReward && _flagFlyAnim;
                if (!_result.HasWinReward) {
                    _groupReward.DOFade(_fadeValueWhenFailedToReceiveReward, _failedReceiveFadeInDuration);
                    _failedReceiveIcon.gameObject.SetActive(true);
                    // Alpha is zeroed first so the fade to 1 is visible even if the icon was left
                    // opaque.
                    _failedReceiveIcon.color = new Color(_failedReceiveIcon.color.r, _failedReceiveIcon.color.g, _failedReceiveIcon.color.b, 0f);
                    _failedReceiveIcon.DOFade(1f, _failedReceiveFadeInDuration);
                    _failedReceiveIcon.transform.localScale = Vector3.one * 1.25f;
                    _failedReceiveIcon.transform.DOScale(Vector3.one, _failedReceiveFadeInDuration);
                    // The cross drops from its current local position by the configured distance
                    // while it fades in and shrinks from 1.25 to 1.
                    _failedReceiveIcon.transform.DOLocalMove(_failedReceiveIcon.transform.localPosition - Vector3.up * _failedReceiveMoveYDownDistance, _failedReceiveFadeInDuration);
                }
                else if (_flagFlyAnim) {    
                    if (reward.IsChest) {
                        // The copy is first parented here so its local scale of 1.3 applies in
                        // this card's space. It is then placed over the source icon in world space
                        // and moved under the bank roll; SetParent keeps the world position by
                        // default, so it does not jump.
                        Image currencyFly = Instantiate(_imgRewardIcon);
                        currencyFly.transform.SetParent(transform);
                        currencyFly.transform.localScale = Vector3.one * 1.3f;
                        currencyFly.transform.position = _imgRewardIcon.transform.position;
                        currencyFly.transform.SetParent(_bankRoll.transform);
                        currencyFly.transform.DOScale(Vector3.one * 2.6f, 0.7f);
                        // The icon is destroyed as soon as it arrives, but _isAnimating clears
                        // only when the reward manager calls back from its end-game reward
                        // animation.
                        currencyFly.transform.DOMove(_chestFlyFinalPosition.transform.position, 1f).OnComplete(() => {
                            _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.END_GAME_SEQUENCE, () => {
                                _isAnimating = false;
                            });              
                            Destroy(currencyFly.gameObject);
                        });
                        // Spins endlessly (SetLoops(-1)); the spin ends with the Destroy in the
                        // arrival callback.
                        currencyFly.transform.DOLocalRotate(Vector3.forward * 360, 0.4f, RotateMode.FastBeyond360).SetLoops(-1);                        
                    }
                    else {                       
                        Image currencyFly = Instantiate(_imgRewardIcon);
                        currencyFly.transform.SetParent(transform);
                        currencyFly.transform.localScale = Vector3.one * 1.3f;
                        currencyFly.transform.position = _imgRewardIcon.transform.position;
                        currencyFly.transform.SetParent(_bankRoll.transform);
                        currencyFly.transform.DOComplete();
                        currencyFly.transform.DOMove(_gemFlyFinalPosition.transform.position, 1f).OnComplete(() => {
                            float bankValue = 0;
                            float changeValue = 0;
                            // Only gem rewards update the bank roll. For example, old 100 and new
                            // 150 set the bank to 150 with a change of 50. Other non-chest rewards
                            // just clear _isAnimating.
                            if (reward.RewardType == "Gem") {
                                bankValue = reward.PlayerMoneyNew;
                                changeValue = reward.PlayerMoneyNew - reward.PlayerMoneyOld;
                                _bankRoll.UpdateBankRoll(bankValue, changeValue);
                            }
                            _isAnimating = false;
                            Destroy(currencyFly.gameObject);
                        });
                        currencyFly.transform.DOLocalRotate(Vector3.forward * 360, 0.4f, RotateMode.FastBeyond360).SetLoops(-1);
                        // Called when the flight starts, not when it arrives.
                        _bankRoll.MoveDown();
                    }
                }
            });
        }
    }
    /// <summary>
    /// Kill(true) completes each stored tween instead of stopping it midway. The lines after it
    /// then force the end state anyway: the rank group at its final position and the reward visible
    /// at full scale, plus the faded group and lowered cross for a card without a win reward.
    /// </summary>
    public void SkipAnimation() {
        if (moveTween != null) {
            moveTween.Kill(true);
        }
        if (seq != null) {
            seq.Kill(true);
        }
        if (rewardSeq != null) {
            rewardSeq.Kill(true);
        }
        _isAnimating = false;
        _rankGroup.DOKill();
        _rankGroup.localPosition = _rankGroupFinalShowPosition;
        _groupReward.gameObject.SetActive(true);
        _labelReward.transform.DOKill();
        _labelReward.transform.localScale = Vector3.one;
        _groupRewardDetail.transform.DOKill();
        _groupRewardDetail.localScale = Vector3.one;
        if (!_result.HasWinReward) {
            _groupReward.DOKill();
            _groupReward.alpha = _fadeValueWhenFailedToReceiveReward;
            _failedReceiveIcon.transform.DOKill();
            _failedReceiveIcon.gameObject.SetActive(true);
            _failedReceiveIcon.transform.localScale = Vector3.one;
            _failedReceiveIcon.transform.localPosition = _failedReceiveIcon.transform.localPosition - Vector3.up * _failedReceiveMoveYDownDistance;
        }
    }

    /// <summary>
    /// Always hides the reward group and restores full alpha, so an earlier failed-reward fade does
    /// not carry over. With null data the fly flag keeps its previous value.
    /// </summary>
    private void InitReward(MatchRewardData rewardData) {
        if (_groupReward != null) {
            _groupReward.gameObject.SetActive(false);
            _groupReward.alpha = 1f;
        }

        if (rewardData != null) {

            RewardManagerExt.DisplayBundle display = RewardManagerExt.GetDisplayBundle(_rewardManager, rewardData.RewardBundleID);
            _flagFlyAnim = (display.isGem || rewardData.IsChest);
            if (display.icon != null) {
                _imgRewardIcon.gameObject.SetActive(true);
                _labelRewardQuantity.text = display.quanity;
                _imgRewardIcon.sprite = display.icon;
                
                // An empty quantity string centers the icon horizontally by zeroing its local x
                // and keeping its y.
                if(string.Compare(display.quanity, string.Empty) == 0)
                {
                    _imgRewardIcon.transform.localPosition = new Vector2(0, _imgRewardIcon.transform.localPosition.y);
                }
            }
        }
    }

    private IEnumerator WaitAndShowReward() {
        _labelChat.gameObject.SetActive(false);
        _rankGroup.gameObject.SetActive(true);
        yield break;
    }

    /// <summary>
    /// Picks the suffix from the last digit, but any number whose tens digit is 1 takes "th": 1→st,
    /// 22→nd, 3→rd, 11→th, 112→th, 5→th, 0→th.
    /// </summary>
    private string GetRankOrdinalByRank(int rank) {
        string rankString = rank.ToString();
        string rankOrdinal = string.Empty;
        char rankChar = rankString[rankString.Length - 1];
        if (_ordinalMap.ContainsKey(rankChar)) {
            rankOrdinal = _ordinalMap[rankChar];
            if (rankString.Length > 1) {
                char preRankCharacter = rankString[rankString.Length - 2];
                if (preRankCharacter == '1') {
                    rankOrdinal = "th";
                }
            }
        }
        else {
            rankOrdinal = "th";
        }
        return rankOrdinal;
    }

    /// <summary>
    /// Only the last digits 1, 2 and 3 have their own suffix; all other digits fall through to
    /// "th".
    /// </summary>
    private static Dictionary<char, string> _ordinalMap = new Dictionary<char, string>(){
        { '1', "st" },
        { '2', "nd" },
        { '3', "rd" },
    };
}
