/*
 * Drives one seat's player panel: name, score with a zoom pulse, reward chest icon, character
 * animations, a timed table-talk speech popup and a glowing turn indicator. SetPlayer supplies the
 * TrickPlayer and chest icon, and Setup supplies the name and character skeleton; CharacterID
 * needs SetPlayer to have run first. Score state is held as two values, the last score received
 * and the last score drawn, and GetScoreAtStep interpolates between them. Avatar animations are
 * suppressed while the avatar group is inactive, and a new table-talk message cuts off any popup
 * still showing.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.TrickBasedCardGame;
using Zenject;
using LanvaTia.App.Core.Event;

public class PlayerUIView : MonoBehaviour, TableTalkListener
{
    [SerializeField] GameObject _groupScore;
    [SerializeField] GameObject _groupAvatar;
    [SerializeField] Image _imgChest;
    [SerializeField] Image _imgScore;
    [SerializeField] TextMeshProUGUI _txtScore;
    [SerializeField] TextMeshProUGUI _txtName;
    [SerializeField] ImageAdditive _avatarBorder;
    [SerializeField] ImageAdditive _avatarNameBox;

    /// <summary>
    /// Last score received through SetScore.
    /// </summary>
    int _currentScore;
    /// <summary>
    /// Score currently written to the label; only SetScoreText changes it.
    /// </summary>
    int _visualScore;

    [SerializeField] TextMeshProUGUI _tableTalkText;
    [SerializeField] Transform _tableTalkPopup;
    TrickPlayer _player;
    [SerializeField]
    AnimationCharacter _animationCharacter;

    [Inject] GameEventManager _gameEvent;

    public AnimationCharacter AnimationCharacter { get { return _animationCharacter; } }

    [SerializeField] Animator _appear;

    [Inject] LanvaTia.GameKit.RewardSystem.RewardManager rewardManager;

    private string _playerName = string.Empty;

    private void Start()
    {
        // Reapplies the stored name so that a Setup call made before Start still shows it; without
        // any Setup call the label becomes empty.
        _txtName.text = _playerName;
    }

    #region Round Start Animation
    [SerializeField]
    public EffectGlowRotator EGRAnimStart;

    [SerializeField]
    public GameObject ObjFlashRound;

    Sequence sqShowing;
    #endregion

    public void SetPlayer(TrickPlayer player)
    {
        _player = player;
        
        var res = rewardManager.GetDisplayBundle(player.EnemyRewardId);
        _imgChest.sprite = res.icon;
        // Hides the chest image when the reward bundle has no icon.
        _imgChest.enabled = _imgChest.sprite != null;
    }

    public void Setup(BundleAI bundles, string playerName, bool isShowAvatarAndName)
    {
        _playerName = playerName;
        _txtName.text = _playerName;
        _txtName.gameObject.SetActive(isShowAvatarAndName);

        _animationCharacter.LoadAnim(bundles.skeletonCharacter);
    }

    #region Score Zoom Effect
    public void SetScore(int score, Team.ScoreType type)
    {
        // The score-change event is tracked only for a view that has no TrickPlayer from
        // SetPlayer, and only for trick wins that actually change the score.
        if (_player == null && type == Team.ScoreType.TRICK_WON && _currentScore != score)
        {
            _gameEvent.Track(EventName.PlayerScoreChange);
        }
        // Stored before the type checks, so types other than RESET and TRICK_WON record the score
        // without redrawing the label.
        _currentScore = score;
        if (type == Team.ScoreType.RESET)
        {
            this.SetScoreText(score, false);
            return;
        }
        
        if (type == Team.ScoreType.TRICK_WON)
        {
            this.SetScoreText(score, true);
            return;
        }

        if (type == Team.ScoreType.SHOOT_THE_MOON)
        {

        }
    }

    public void SetScoreText(int score, bool effect = false)
    {
        _visualScore = score;
        _txtScore.text = _visualScore.ToString();
        if (effect)
        {
            this.ZoomScoreEffect();
        }
    }

    public void ZoomScoreEffect()
    {
        // Four 0.2 s scale steps (1.5, 0.95, 1.2, then 1) pulse the score group over 0.8 s and
        // leave it at normal size.
        Sequence sq = DOTween.Sequence();
        sq.Append(_groupScore.transform.DOScale(1.5f, 0.2f));
        sq.Append(_groupScore.transform.DOScale(0.95f, 0.2f));
        sq.Append(_groupScore.transform.DOScale(1.2f, 0.2f));
        sq.Append(_groupScore.transform.DOScale(1, 0.2f));
    }
    #endregion

    #region Animation Player Turn
    public void OnPlayerTurnEffect()
    {
        if (_groupAvatar.gameObject.activeSelf == false)
            return;
        this.AnimPlayerUITurn();
    }
    #endregion

    #region Stop Animation Player Turn
    public void StopPlayerTurnEffect(TrickPlayer player)
    {
        this.EndAnimRound();
    }
    #endregion

    #region Animation Appear
    public void AnimAppear()
    {
        _appear.SetTrigger("Appear");
        Sequence sq = DOTween.Sequence();
        // The character's "Personal" animation starts 2 s after the Appear trigger.
        sq.AppendInterval(2).OnComplete(() =>
        {
            _animationCharacter.PlayAnimation("Personal");
        });
    }
    #endregion

    #region Common PlayerUIView
    public Image GetImgScore()
    {
        return _imgScore;
    }

    public string GetPlayerName()
    {
        return _txtName.text;
    }

    public int GetScoreAtStep(int step, int totalStep)
    {
        // Linear blend from the drawn score to the latest one, truncated toward zero; drawn 10,
        // latest 20, step 3 of 5 gives 10 + 6 = 16. totalStep must be nonzero.
        float percent = (float)(step) / (float)(totalStep);
        float score = (_currentScore - _visualScore) * percent;

        return (int)score + _visualScore;
    }
    #endregion

    public void OnPlayerBored()
    {
        if (_groupAvatar.gameObject.activeSelf)
            _animationCharacter.PlayAnimation("Negative Reaction");
    }

    public void PlayAnimation(string type, bool loop = false)
    {
        if (_groupAvatar.gameObject.activeSelf)
            _animationCharacter.PlayAnimation(type, loop);
    }

    #region TableTalkListener Implementation
    public string CharacterID()
    {
        // Requires SetPlayer to have been called.
        return _player.EnemyID;
    }

    public void Message(string message, string anim, float duration)
    {
        // A message that arrives while another is showing kills the previous sequence, including
        // its hide callback, and restarts the popup from zero scale.
        if (sqShowing != null && sqShowing.IsComplete() == false)
            sqShowing.Kill();

        if (string.IsNullOrEmpty(anim) == false)
            this.PlayAnimation(anim, false);

        _tableTalkPopup.gameObject.SetActive(true);
        _tableTalkText.text = message;
        _tableTalkPopup.localScale = Vector3.zero;
        sqShowing =  DOTween.Sequence();
        // The popup grows in over 0.1 s, holds for the given duration, shrinks over 0.1 s and then
        // deactivates, so a duration of 2 keeps it up for 2.2 s.
        sqShowing.Append(_tableTalkPopup.DOScale(Vector3.one, 0.1f).SetEase(Ease.OutBack))
        .AppendInterval(duration)
        .Append(_tableTalkPopup.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InSine)).AppendCallback(() =>
        {
            _tableTalkPopup.gameObject.SetActive(false);
        });

    }

    /// <summary>
    /// Unity adds this method to the component's context menu in the editor, where it previews a
    /// message.
    /// </summary>
    [ContextMenu("Test Show Mesage")]
    public void TestShowMsg()
    {
        Message("GRU GRU AAA BBB", "Play Card", 0.5f);
    }
    #endregion

    #region Start Round Animation
    public void StartAnimRound()
    {
        if (EGRAnimStart == null)
            return;
        // Needs a CanvasGroup on the same object; the glow fades in over 0.25 s, and EndAnimRound
        // fades it out and deactivates it once that fade finishes.
        EGRAnimStart.GetComponent<CanvasGroup>().DOFade(1, 0.25f);
        EGRAnimStart.gameObject.SetActive(true);
        EGRAnimStart.Play();
    }

    public void EndAnimRound()
    {
        if (EGRAnimStart == null)
            return;
        EGRAnimStart.GetComponent<CanvasGroup>().DOFade(0, 0.25f).OnComplete(() =>
        {
            EGRAnimStart.gameObject.SetActive(false);
        });
    }

    void AnimPlayerUITurn()
    {
        Sequence sq = DOTween.Sequence();
        // The flash fades in over 0.3 s and then out over 0.3 s before deactivating, while the
        // round glow starts at the same moment.
        sq.AppendCallback(() =>
        {
            DOTween.Sequence().AppendCallback(() =>
            {
                ObjFlashRound.SetActive(true);
                ObjFlashRound.GetComponent<CanvasGroup>().DOFade(1, 0.3f);
            }).AppendInterval(0.3f).OnComplete(() =>
            {
                ObjFlashRound.GetComponent<CanvasGroup>().DOFade(0, 0.3f).OnComplete(() =>
                {
                    ObjFlashRound.SetActive(false);
                });
            });
            this.StartAnimRound();
        });
    }
    #endregion
}
