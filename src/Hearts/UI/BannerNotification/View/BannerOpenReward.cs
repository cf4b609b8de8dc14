/*
 * Banner that grants a reward bundle for a cost, up to a per-banner limit kept in profile data.
 * After checking the limit, OnClick picks by cost type: it shows the not-enough-currency dialog,
 * plays a rewarded ad, or goes straight to PrefromPlay. PrefromPlay deducts currency when needed,
 * adds the bundle, queues the reward popup, and increments and saves the click count, fading the
 * banner once the limit is met. Hide and Show only change the CanvasGroup's alpha and
 * interactivity.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.Match;
using GameMode = LanvaTia.GameKit.Match.GameMode;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;

    public class BannerOpenReward : BannerView
    {
        [Inject] private DialogManager _dialogMgr;
        [Inject] private GameData _gameData;
        [Inject] private PlayerStorage _playerStorage;
        [Inject] private AdvertisementManager _advertisement;
        [Inject] private RewardManager _rewardManager;

        /// <summary>
        /// Saved record for this banner id; its clickTimes is compared against banner.LimitTimes.
        /// </summary>
        private ProfileBanner profileBanner;

        void Start()
        {
 
        }

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            var storeData = _gameData.GetProfileData<BannerData>();
            profileBanner = storeData.GetBanner(banner.BannerId);

            // Limit already met: hide at once and skip loading the sprite.
            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Hide(false);
                return;
            }

            string assetName = string.Empty;

            if (banner.Information.ContainsKey("spriteName"))
            {
                assetName = banner.Information["spriteName"];
            }

            if (!string.IsNullOrEmpty(assetName) && !string.IsNullOrEmpty(_assetBundleName))
                LoadSpriteImage(_spriteImage, assetName);
        }

        public override void OnClick()
        {
            base.OnClick();

            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Debug.LogError("Reach limit times = " + profileBanner.clickTimes);
                Hide(true);
                return;
            }

            if (banner.Cost.Type == GameMode.GameModeCostType.CURRENCY)
            {
                float balance = _playerStorage.GetQuantityForItem(banner.Cost.CurrencyId);
                // Both sides are truncated to int before comparing: a balance of 9.8 against a
                // cost of 10 gives 9 < 10, so the dialog opens.
                if ((int) balance < (int) banner.Cost.Value)
                {
                    // When the dialog closes, OnHidePlayNEC reads the balance again, so a top-up
                    // made while the dialog was open can still complete the play.
                    _dialogMgr.Show(Dialogs.NEC, (int) banner.Cost.Value, banner.Cost.CurrencyId)
                        .OnHide<NECDialog.HideArg>(arg => { OnHidePlayNEC();});
                    return;
                }
            }
            else if (banner.Cost.Type == GameMode.GameModeCostType.WATCH_AD)
            {
                // PrefromPlay runs from the ad callback rather than here; the return skips the
                // direct call below.
                _advertisement.ShowRewardAd("play_game_ad", () => { PrefromPlay(); }, null);
                return;
            }

            // Reached for a currency cost with enough balance and for any cost type other than
            // currency or ad.
            PrefromPlay();
        }

        private void OnHidePlayNEC()
        {
            float balance = _playerStorage.GetQuantityForItem(banner.Cost.CurrencyId);

            if ((int) balance >= (int) banner.Cost.Value)
            {
                PrefromPlay();
            }
        }

        private void PrefromPlay()
        {
            if (banner.Cost.Type == GameMode.GameModeCostType.CURRENCY)
            {
                // Deducts by adding the negated cost value.
                _playerStorage.AddItem(banner.Cost.CurrencyId, -banner.Cost.Value, "bottom bar");
            }

            var rewards = _playerStorage.AddRewardBundle(banner.RewardId, "bottom bar");

            // The granted rewards are cached under the bundle id before the popup sequence that
            // displays them is requested.
            _rewardManager.CacheChestForAnimation(banner.RewardId, rewards);
            _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE);

            // The count is saved after granting: with LimitTimes 3, the third play raises
            // clickTimes to 3 and fades the banner.
            profileBanner.clickTimes++;
            _gameData.SaveProfileData();

            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Hide(true);
            }
        }

        /// <summary>
        /// Makes the banner non-interactive and sets its alpha to 0; when animated, the fade lasts
        /// as many seconds as the starting alpha.
        /// </summary>
        void Hide(bool animation)
        {
            var cv = GetComponent<CanvasGroup>();
            cv.interactable = false;

            var start = cv.alpha;
            if (animation)
            {
                DOTween.To(() => start, (f) => { cv.alpha = f; }, 0, start);
            }
            else
            {
                cv.alpha = 0;
            }
        }

        void Show(bool animation)
        {
            var cv = GetComponent<CanvasGroup>();
            cv.interactable = true;

            var start = cv.alpha;
            if (animation)
            {
                DOTween.To(() => start, (f) => { cv.alpha = f; }, 1, start);
            }
            else
            {
                cv.alpha = 1;
            }
        }

        /// <summary>
        /// Editor context-menu action that clears the saved count and shows the banner again.
        /// </summary>
        [ContextMenu("Reset Limit Times")]
        public void ResetLimitTimes()
        {
            profileBanner.clickTimes = 0;
            _gameData.SaveProfileData();
            Show(true);
        }
    }
}
