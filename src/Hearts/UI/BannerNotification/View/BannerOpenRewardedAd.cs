/*
 * Banner that grants a reward bundle after a rewarded ad, and is greyed out while no ad is ready.
 * Initialize loads the sprite, reads the saved click count, hides the banner when the limit is
 * met, greys it if no ad is ready, and only then sets isInited so Update may begin polling. Update
 * checks ad readiness at most once per second of real time and switches between colour and grey,
 * using the CanvasGroup's interactable flag as the current state. A successful ad grants and shows
 * the reward, then increments and saves the click count.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.App.Localization;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;

    public class BannerOpenRewardedAd : BannerView
    {
        public const string WATCH_AD = "store_watch_ad";

        [Inject] private DialogManager _dialogMgr;
        [Inject] private GameData _gameData;
        [Inject] private PlayerStorage _playerStorage;
        [Inject] private AdvertisementManager _advertisement;
        [Inject] private RewardManager _rewardManager;
        [Inject] private LocalizationManager _localization;

        /// <summary>
        /// isInited keeps Update idle until Initialize has loaded profileBanner.
        /// </summary>
        public ProfileBanner profileBanner;
        public bool isInited;
        /// <summary>
        /// Real-time timestamp of the last readiness poll.
        /// </summary>
        public float localTime;
        /// <summary>
        /// Read by Update as the current state; ColorIn and GreyOut set interactable on the
        /// component found by GetComponent, so this field must reference that same CanvasGroup.
        /// </summary>
        public CanvasGroup canvasGroup;

        void Update()
        {
            // Polling stops once the limit is reached; realtimeSinceStartup keeps the one-second
            // interval even while timeScale is 0.
            if (isInited && profileBanner.clickTimes < banner.LimitTimes && Time.realtimeSinceStartup - localTime >= 1f)
            {
                localTime = Time.realtimeSinceStartup;
                bool result = CheckRewardedAdsReady();

                // Only changes of state animate: a banner that isn't interactable colours in when
                // an ad becomes ready, and an interactable one greys out when no ad is ready;
                // otherwise nothing changes.
                if (canvasGroup.interactable == false && result == true)
                {
                    ColorIn(true);
                }
                else if (canvasGroup.interactable == true && result == false)
                {
                    GreyOut(true);
                }
            }
        }

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            string assetName = string.Empty;

            if (banner.Information.ContainsKey("spriteName"))
            {
                assetName = banner.Information["spriteName"];
            }

            if (!string.IsNullOrEmpty(assetName) && !string.IsNullOrEmpty(_assetBundleName))
                LoadSpriteImage(_spriteImage, assetName);

            var storeData = _gameData.GetProfileData<BannerData>();
            profileBanner = storeData.GetBanner(banner.BannerId);

            // No return here, unlike the other limit checks, so the ad check and isInited still
            // run; Update stays idle through its limit condition.
            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Hide(false);
            }

            if (!CheckRewardedAdsReady())
            {
                GreyOut(false);
            }

            isInited = true;
        }

        public override void OnClick()
        {
            base.OnClick();

            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Hide(false);
                return;
            }

            if (CheckRewardedAdsReady())
            {
                // The reward is granted only in SuccessCallback; FailCallback does nothing.
                _advertisement.ShowRewardAd(WATCH_AD, SuccessCallback, FailCallback);
            }
            else
            {
                // No ad was ready at tap time, so the banner greys out at once without waiting for
                // the next poll.
                GreyOut(false);
            }
        }

        private void SuccessCallback()
        {
            var rewards = _playerStorage.AddRewardBundle(banner.RewardId, "watch ad");

            _rewardManager.CacheChestForAnimation(banner.RewardId, rewards);
            _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE);
            profileBanner.clickTimes++;
            _gameData.SaveProfileData();

            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Hide(true);
            }
        }

        private void FailCallback()
        {
        }

        private bool CheckRewardedAdsReady()
        {
            return _advertisement.IsRewardedAdsReady(WATCH_AD);
        }

        void ColorIn(bool animation)
        {
            var cv = GetComponent<CanvasGroup>();
            cv.interactable = true;

            // GrayScale is added on first use; a new one starts at 1 so colouring in fades from
            // fully grey.
            var grayscale = _spriteImage.gameObject.GetComponent<GrayScale>();
            if (grayscale == null)
            {
                grayscale = _spriteImage.gameObject.AddComponent<GrayScale>();
                grayscale.grayScaleValue = 1;
            }

            var start = grayscale.grayScaleValue;
            if (animation)
            {
                // Fades the grayscale from its current value to 0 over 1 second.
                DOTween.To(() => start, (f) => { grayscale.grayScaleValue = f; }, 0, 1);
            }
            else
            {
                grayscale.grayScaleValue = 0;
            }
        }

        void GreyOut(bool animation)
        {
            var cv = GetComponent<CanvasGroup>();
            cv.interactable = false;

            var grayscale = _spriteImage.gameObject.GetComponent<GrayScale>();
            if (grayscale == null)
            {
                // A new GrayScale starts at 0, so greying out animates from full colour.
                grayscale = _spriteImage.gameObject.AddComponent<GrayScale>();
                grayscale.grayScaleValue = 0;
            }

            var start = grayscale.grayScaleValue;
            if (animation)
            {
                DOTween.To(() => start, (f) => { grayscale.grayScaleValue = f; }, 1, 1);
            }
            else
            {
                grayscale.grayScaleValue = 1;
            }
        }

        /// <summary>
        /// Makes the banner non-interactive and fades alpha to 0 over as many seconds as the
        /// starting alpha; the grayscale is left as it is.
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
    }
}
