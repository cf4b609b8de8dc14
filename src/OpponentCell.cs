/*
 * Drives one opponent slot on the opponent-selection screen: it shows the opponent's name,
 * animated character and reward badge, and animates the slot through its reveal. Init fills the
 * slot from an OpponentCharacter and a reward bundle key, and Clear empties it. The animation
 * methods share the tweens and UI elements, and their start and end values line up in a fixed
 * order: PrepareSpin, then StartSpin, then AnimAppear, then PlaySelectionAnimation. IsLocked
 * switches the circle graphics and name colour, and plays a short wobble when the slot is locked.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Hearts;
using LanvaTia.App.Core.Event;
using LanvaTia.Contexts.MainMenuScene;
using LanvaTia.GameKit.Match.GameMode;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class OpponentCell : MonoBehaviour
{
    [Header("Animation Locked")]
    public CanvasGroup canvasGroupContent;
    public AnimAppear animAppear;
    public CanvasGroup groupFlash;
    public Transform circleParent;
    public Image circleNormal;
    public Image circleLocked;

    public Image nameContainer;
    public Color nameColorNormal = Color.white;
    public Color nameColorLocked = new Color32(0, 234, 70, 255);

    [Inject]
    protected RewardManager rewardManager;
    [Inject]
    private GameEventManager _gameEvent;

    public TextMeshProUGUI tmpName;

    public Image imgRewardIcon;
    public TextMeshProUGUI tmpRewardNumber;
    public CanvasGroup canvasGroupReward;
    public GameObject objParticle;

    public AnimationCharacter _animationCharacter;

    public Material materialAdditive;

    [HideInInspector]
    public OpponentCharacter opponent;

    [HideInInspector]
    public string reward;

    private OpponentSelect opponentSelect;
    protected Tween spinTween;
    private Tween lockTween;

    /// <summary>
    /// The getter reads the locked circle's active flag, so the state always matches whatever the
    /// setter last showed.
    /// </summary>
    public bool IsLocked
    {
        get
        {
            return circleLocked.gameObject.activeSelf;
        }

        set
        {
            circleNormal.gameObject.SetActive(!value);
            circleLocked.gameObject.SetActive(value);

            nameContainer.color = value ? nameColorLocked : nameColorNormal;

            // Only locking animates; unlocking just swaps the visuals back.
            if (value)
            {
                if (lockTween != null && lockTween.IsPlaying())
                {
                    lockTween.Kill();
                    lockTween = null;
                }

                // The scale and rotation are reset before the new sequence starts, so an
                // interrupted wobble doesn't leave an offset behind.
                circleParent.localScale = Vector3.one;
                circleLocked.transform.localRotation = Quaternion.Euler(0, 0, 0);

                // The sequence grows the circle to 1.1 while turning it +30° (0.25s), holds for
                // 0.3s, then shrinks it back while turning it −30° with an elastic ease. That
                // takes 0.8s in total, with a net rotation of zero.
                lockTween = DOTween.Sequence().Append(circleParent.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.25f))
                        .Join(circleLocked.transform.DOLocalRotate(new Vector3(0, 0, 30f), 0.25f, RotateMode.LocalAxisAdd))
                        .AppendInterval(0.3f)
                        .Append(circleParent.DOScale(new Vector3(1f, 1f, 1f), 0.25f))
                        .Join(circleLocked.transform.DOLocalRotate(new Vector3(0, 0, -30f), 0.25f, RotateMode.LocalAxisAdd).SetEase(Ease.OutElastic));
            }
        }
    }

    public void StartSpin()
    {
        _gameEvent.Track(-1658243369, null);
        animAppear.gameObject.SetActive(true);
        groupFlash.alpha = 0.0f;
    }

    /// <summary>
    /// Puts every element at its starting value: content and reward are invisible, the reward sits
    /// 60 units lower, the circle is at 0.6 scale and the name is at zero scale. The later
    /// animation methods tween from these values.
    /// </summary>
    public void PrepareSpin()
    {
        animAppear.gameObject.SetActive(false);
        groupFlash.alpha = 0.0f;
        canvasGroupContent.alpha = 0.0f;
        canvasGroupReward.alpha = 0.0f;
        canvasGroupReward.transform.localPosition = new Vector3(0f, -60, 0f);
        circleParent.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        nameContainer.transform.localScale = Vector3.zero;
    }

    public void AnimAppear()
    {

        // The flash begins 0.8s in, peaks at 0.4s after that, and then fades out over 0.25s after
        // a 0.15s pause.
        groupFlash.DOFade(1f, 0.4f).SetDelay(0.8f).OnComplete(() =>
        {
            groupFlash.DOFade(0.0f, 0.25f).SetDelay(0.15f);
        });

        // The circle grows from the 0.6 set by PrepareSpin to full size over 1s while the content
        // fades in over 0.9s.
        spinTween = DOTween.Sequence()
        .Append(canvasGroupContent.DOFade(1.0f, 0.9f))
        .Join(circleParent.DOScale(Vector3.one, 1f).SetEase(Ease.Linear));
    }

    /// <summary>
    /// Requires AnimAppear to have run first, because spinTween is only assigned there.
    /// </summary>
    public void PlaySelectionAnimation()
    {
        _animationCharacter.PlayAnimation("Selection", false);
        nameContainer.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        canvasGroupReward.DOFade(1.0f, 0.5f);
        canvasGroupReward.transform.DOLocalMoveY(0, 0.5f);
        // Kill(true) completes the reveal at once, and the next two lines pin its final values, so
        // the selection can interrupt the reveal at any point.
        spinTween.Kill(true);
        canvasGroupContent.alpha = 1.0f;
        circleParent.localScale = Vector3.one;
    }

    /// <summary>
    /// opponentSelect is left as it was; only the shown data is reset.
    /// </summary>
    public void Clear()
    {
        tmpName.text = string.Empty;
        SetActiveRewardUI(false);
        opponent = null;
        reward = null;
    }

    public void Init(OpponentCharacter oppo, string rewardBundle, OpponentSelect _opponentSelect)
    {
        // A null opponent leaves the cell's existing state unchanged.
        if (oppo == null)
        {
            return;
        }

        opponent = oppo;
        reward = rewardBundle;
        opponentSelect = _opponentSelect;

        tmpName.text = oppo.name;

        Material mat = null;
        BundleAI bundle = opponentSelect.assetManager.LoadAsset<BundleAI>("ai_avatar", opponent.assetName, true);
        _animationCharacter.LoadAnim(bundle.skeletonCharacter, mat);
        // Turning the character object off and on again re-runs Unity's OnDisable/OnEnable on it
        // after the new skeleton is loaded.
        _animationCharacter.gameObject.SetActive(false);
        _animationCharacter.gameObject.SetActive(true);

        RewardManagerExt.DisplayBundle s = opponentSelect.rewardManager.GetDisplayBundle(rewardBundle);
        // When the bundle has no icon, the whole reward badge is hidden instead of being shown
        // empty.
        if (s.icon != null)
        {
            imgRewardIcon.sprite = s.icon;
            tmpRewardNumber.text = s.quanity;

            SetActiveRewardUI(true);
        }
        else
        {
            SetActiveRewardUI(false);
        }
    }

    private void SetActiveRewardUI(bool isActive)
    {
        imgRewardIcon.gameObject.SetActive(isActive);
        tmpRewardNumber.gameObject.SetActive(isActive);
        canvasGroupReward.gameObject.SetActive(isActive);
    }

    private enum RewardIconType
    {
        GoldChest,
        SilverChest,
        SingleCurrency,
        None
    }

    /// <summary>
    /// Counts the bundle's rewards that are known opponents or game modes, across every tier. A
    /// reward is added to availableRewards only if the player's storage doesn't already hold that
    /// item.
    /// </summary>
    private OpponentCell.RewardIconType CheckGoldChest(RewardBundle bundle, out List<Reward> listAvailableRewards)
    {
        var uniqueAIs = opponentSelect.gameData.GetGlobalData<OpponentCharacterSet>().opponentCharacters.Select(x => x.id).ToList();
        var AIinInvenoty = opponentSelect.playerStorage.GetItemWithType("Opponent").Select(x => x.ItemId).ToList();
        var uniqueGM = opponentSelect.gameData.GetGlobalData<GameModeConfig>().Modes.Select(x => x.ModeId).ToList();
        var inventoryGM = opponentSelect.playerStorage.GetItemWithType("GameMode").Select(x => x.ItemId).ToList();

        int availableAIcountTotal = 0;
        int availableAIcountInInventory = 0;

        int availableGMcountTotal = 0;
        int availableGMcountInInventory = 0;

        List<Reward> availableRewards = new List<Reward>();

        // A single reward id that matches both lists is counted, and added, once per list.
        foreach (var rewardTier in bundle.GetRewardTiers)
        {
            foreach (var reward in rewardTier.Rewards)
            {
                if (uniqueAIs.Contains(reward.RewardId))
                {
                    availableAIcountTotal++;
                    if (!AIinInvenoty.Contains(reward.RewardId))
                    {
                        availableAIcountInInventory++;
                        availableRewards.Add(reward);
                    }
                }
                if (uniqueGM.Contains(reward.RewardId))
                {
                    availableGMcountTotal++;
                    if (!inventoryGM.Contains(reward.RewardId))
                    {
                        availableGMcountInInventory++;
                        availableRewards.Add(reward);
                    }
                }
            }
        }

        int totalRewards = availableRewards.Count();

        // The "InInventory" counters count rewards the player does not own yet. For example, three
        // opponent rewards with one already owned give a total of 3, a counter of 2, and so
        // GoldChest.
        if (availableAIcountInInventory + availableGMcountInInventory > 0)
        {
            listAvailableRewards = null;
            return OpponentCell.RewardIconType.GoldChest;
        }
        else if (totalRewards > 1)
        {
            listAvailableRewards = null;
            return OpponentCell.RewardIconType.SilverChest;
        }
        else if (totalRewards > 0)
        {
            listAvailableRewards = availableRewards;
            return OpponentCell.RewardIconType.SingleCurrency;
        }

        listAvailableRewards = null;
        return OpponentCell.RewardIconType.None;
    }
}
