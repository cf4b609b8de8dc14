/*
 * Shows a daily-reward banner that counts down to the next reward, then turns claimable and pays
 * out on tap. Initialize hides the banner when no reward exists or when the player already holds
 * at least the configured gem limit. Otherwise it loads the sprites named in the banner data,
 * starts an endless starburst spin and calls UpdateDailyReward, which either plays the ready
 * animation or runs a per-frame countdown coroutine until a reward becomes available. Animator
 * events drive the rest: OnReadyAnimationFinish swaps the cooldown group for the receive group. A
 * tap claims the reward and pauses the bank roll and input; OnCollectAnimationMiddle then flies a
 * diamond to the gem icon, and OnCollectAnimationMoney resumes the bank roll and input.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.DailyReward;
using LanvaTia.GameKit.InventoryManagement;
using TMPro;
using Zenject;

namespace Hearts.UI.BannerNotification.View
{
   using View;
   public class BannerDailyReward : BannerView
   {
      public Animator animator;

      [Header("Cooldown group")]
      public GameObject _cooldDownGroup;
      public TextMeshProUGUI _cooldDownLabel;

      /// <summary>
      /// Component whose grayScaleValue is set to 1 during the countdown and tweened toward 0 once
      /// the reward is ready.
      /// </summary>
      public GrayScale grayScale;

      [Header("ReceiveGroup group")]
      public GameObject _receiveGroup;
      public Image _imageGem;
      public Image _imageStarBurst;

      public  GameObject _flyingDiamond;
      /// <summary>
      /// World position captured at startup; each collect puts the flying diamond back here before
      /// tweening it to the gem icon.
      /// </summary>
      private Vector3 _flyingDiamondStartPosition;

      /// <summary>
      /// Handle to the running countdown, kept so a later UpdateDailyReward stops the old timer
      /// instead of running two at once.
      /// </summary>
      private Coroutine cooldownCoroutine;

      private string _assetName;
      private string _imageIconName;
      private string _imageIconStarburstName;

      [Inject]
      protected DailyRewardManager _dailyRewardManager;
      [Inject]
      protected PlayerStorage _playerStorage;
      [Inject]
      protected ModuleManager _moduleManager;

      private void Awake()
      {
         _flyingDiamondStartPosition = _flyingDiamond.transform.position;
      }

      void Start()
      {
         _flyingDiamondStartPosition = _flyingDiamond.transform.position;
      }

      public override void Initialize(Data.Banner banner)
      {
         base.Initialize(banner);

         // Returns before any asset loading, leaving the banner inactive.
         if (!_dailyRewardManager.HasExistReward)
         {
            gameObject.SetActive(false);
            return;
         }

         var dailyData = GlobalConfig.GetGlobalData<DailyRewardConfig>();
         var gem = _playerStorage.GetItemWithId("Gem");

         // The banner hides once the gem count reaches the config limit: with a limit of 500, 500
         // gems hides it and 499 keeps it.
         if (gem.Quantity >= dailyData.limitValue)
         {
            gameObject.SetActive(false);
            return;
         }

         if (banner.Information.ContainsKey("backgroundName"))
         {
            _assetName = banner.Information["backgroundName"];
         }

         // A sprite loads only when both the asset name and the bundle name are non-empty.
         if (!string.IsNullOrEmpty(_assetName) && !string.IsNullOrEmpty(_assetBundleName))
            LoadSpriteImage(_spriteImage, _assetName);

         if (banner.Information.ContainsKey("rewardIconName"))
         {
            _imageIconName = banner.Information["rewardIconName"];
         }

         if (!string.IsNullOrEmpty(_imageIconName) && !string.IsNullOrEmpty(_assetBundleName))
            LoadSpriteImage(_imageGem, _imageIconName);

         if (banner.Information.ContainsKey("rewardIconStarBurstName"))
         {
            _imageIconStarburstName = banner.Information["rewardIconStarBurstName"];
         }
         if (!string.IsNullOrEmpty(_imageIconStarburstName) && !string.IsNullOrEmpty(_assetBundleName))
            LoadSpriteImage(_imageStarBurst, _imageIconStarburstName);

         // Rotation is reset before the tween so a repeated Initialize starts from zero; the spin
         // is -360 degrees over 40 seconds, linear, looping forever (-1).
         _imageStarBurst.transform.localEulerAngles = Vector3.zero;
         _imageStarBurst.transform.DOLocalRotate(new Vector3(0,0,-360), 40, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);

         UpdateDailyReward();
      }

      public override void OnClick()
      {
         base.OnClick();

         if (_dailyRewardManager.HasReward())
         {
            // pause bank roll
            var bankRollUser = GameObject.FindObjectOfType<UIBankRollUser>();
            // pauseRequest is a counter that is raised here and lowered in
            // OnCollectAnimationMoney, and the event system stays disabled until then, so that
            // animation event must fire for input to come back.
            if (bankRollUser != null)
            {
               bankRollUser.pauseRequest++;
               ModuleManager.eventSystem.enabled = false;
            }

            // The reward is claimed and added to storage before the collect animation starts, so
            // the animation only shows a grant that has already happened.
            var bundleId = _dailyRewardManager.ClaimReward();
            _playerStorage.AddRewardBundle(bundleId, "daily lottery");

            PlayCollectAnimation();
         }
      }

      void UpdateDailyReward()
      {
         if (_dailyRewardManager.HasReward())
         {
            PlayReadyAnimation();
         }
         else
         {
            if (cooldownCoroutine != null)
            {
               StopCoroutine(cooldownCoroutine);
            }

            cooldownCoroutine = StartCoroutine(UpdateCooldownTimer());
         }
      }

      /// <summary>
      /// Greys the banner, then rewrites the label every frame with the remaining time: 2 h 5 m 9 s
      /// shows "2H 5M 9S". TimeSpan.Hours excludes whole days. It leaves the loop into
      /// PlayReadyAnimation once HasReward is true.
      /// </summary>
      IEnumerator UpdateCooldownTimer()
      {
         grayScale.grayScaleValue = 1;

         while (!_dailyRewardManager.HasReward())
         {
            var time = _dailyRewardManager.GetRemainTime();
            _cooldDownLabel.text = string.Format("{0}H {1}M {2}S", time.Hours, time.Minutes, time.Seconds);
            yield return null;
         }

         PlayReadyAnimation();
      }

      void PlayReadyAnimation()
      {
         // Tweens the grayscale to 0 over half its current value in seconds: from 1 it takes 0.5
         // seconds, and from 0 it completes at once.
         DOTween.To(() => grayScale.grayScaleValue, (f) => { grayScale.grayScaleValue = f; }, 0, grayScale.grayScaleValue / 2f);



         animator.SetTrigger("ready");
      }

      public void OnReadyAnimationMiddle()
      {
      }

      /// <summary>
      /// Animation event that swaps the countdown UI for the claimable UI after the ready
      /// animation.
      /// </summary>
      public void OnReadyAnimationFinish()
      {
         animator.SetTrigger("inready");

         _cooldDownGroup.SetActive(false);
         _receiveGroup.SetActive(true);
      }

      void PlayCollectAnimation()
      {
         _gameEvent.Track(EventName.TapDailyRewardButton);
         animator.SetTrigger("collect");
      }

      public void OnCollectAnimationMiddle()
      {
         Debug.Log("Collect in middle");
         // The target is looked up by GameObject name on each collect. If nothing is named
         // IconDiamond, the diamond doesn't fly and UpdateDailyReward isn't called.
         var imgIconDiamond = GameObject.Find("IconDiamond");

         if (imgIconDiamond != null)
         {
            Vector3 targetVector = imgIconDiamond.transform.position;

            var anim = _flyingDiamond.GetComponent<Animator>();

            Debug.Log("Run animation flying....");
            anim.SetTrigger("fly");

            _flyingDiamond.transform.position = _flyingDiamondStartPosition;
            _flyingDiamond.transform.DOMove(targetVector, 1.5f).OnComplete(() => {
               _gameEvent.Track(EventName.DailyRewardPayout);
            });

            // Re-evaluates the state after the claim; if no reward is pending, the countdown
            // coroutine restarts and greys the banner.
            UpdateDailyReward();
         }
         else
         {
            Debug.LogError("Null Icon Diamond");
         }
      }

      /// <summary>
      /// Animation event that undoes the pause from OnClick; it acts only if a UIBankRollUser
      /// exists at this moment.
      /// </summary>
      public void OnCollectAnimationMoney()
      {
         var bankRollUser = GameObject.FindObjectOfType<UIBankRollUser>();
         if (bankRollUser != null)
         {
            bankRollUser.pauseRequest--;
            ModuleManager.eventSystem.enabled = true;
         }
      }

      public void OnCollectAnimationFinish()
      {
         // Returns the animator to its idle state after the collect sequence.
         animator.SetTrigger("default");
      }
   }

}
