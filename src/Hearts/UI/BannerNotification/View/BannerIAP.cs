/*
 * Banner that sells a store item and hides itself when a per-banner click limit is reached or a
 * one-time item is already owned. Initialize reads this banner's saved click count, hides the
 * banner if the limit is met, loads its sprite, checks ownership and subscribes to store purchase
 * notifications. OnClick blocks overlapping purchases with isPurchasing and starts the purchase
 * with success, fail and cancel callbacks, each of which clears that flag. Only a successful
 * purchase increments and saves the click count, so failed or cancelled attempts don't count
 * toward the limit.
 */
using Zenject;
using DG.Tweening;
using LanvaTia.GameKit.Store;
using LanvaTia.App.Core.Data;
using LanvaTia.App.InAppPurchaser.Interface;
using UnityEngine;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;

    public class BannerIAP : BannerView, StoreManager.IPurchaseReceiptListener
    {
        public const string WATCH_AD = "store_watch_ad";

        [Inject] private DialogManager _dialogMgr;
        [Inject] private GameData _gameData;
        [Inject] private LanvaTia.GameKit.InventoryManagement.PlayerStorage _playerStorage;
        [Inject] private AdvertisementManager _advertisement;
        [Inject] private LanvaTia.GameKit.RewardSystem.RewardManager _rewardManager;
        [Inject] private StoreManager _storeManager;
        [Inject] private PurchaseManager _purchaser;

        /// <summary>
        /// Saved per-banner record from BannerData; clickTimes counts successful purchases and
        /// persists through SaveProfileData.
        /// </summary>
        private ProfileBanner profileBanner;

        /// <summary>
        /// True from the purchase request until one of the three callbacks runs; taps in between
        /// are ignored.
        /// </summary>
        private bool isPurchasing;
        /// <summary>
        /// Set for either one-time purchase type, so OnStoreItemPurchased can hide the banner after
        /// the item is bought anywhere.
        /// </summary>
        private bool isOneTimePurchaseItem;

        void Start()
        {
        }

        void OnDestroy()
        {
            // Unhooks from the store so the handlers of a destroyed banner are not called later.
            _storeManager.RemovePurchaseListener(this);

            _storeManager.onStoreItemPurchased -= OnStoreItemPurchased;
        }

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            var storeData = _gameData.GetProfileData<BannerData>();
            profileBanner = storeData.GetBanner(banner.BannerId);

            // Limit already met: hide at once and skip sprite loading and the store subscription.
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

            if (!string.IsNullOrEmpty(banner.StoreItemId))
            {
                var storeItem = _storeManager.store.GetStoreItem(banner.StoreItemId);

                isOneTimePurchaseItem = ((storeItem.purchaseType == StoreItem.PurchaseType.ONE_TIME_PURCHASE) ||
                                         (storeItem.purchaseType == StoreItem.PurchaseType.ONE_TIME_PURCHASE_PERSISTANT));

                // The hiding branches below don't return, so the store subscription at the end of
                // Initialize still runs.
                if (_storeManager.userStore.AlreadyPurchased(banner.StoreItemId))
                {
                    if (storeItem.purchaseType == StoreItem.PurchaseType.ONE_TIME_PURCHASE)
                    {
                        Hide(false);
                    }
                    //There are 2 types of consumable "embeded" consumable and normal abstract consumable
                    //Embedded consumable items are considered a ONE_TIME_PURCHASE_PERSISTANT
                    //We only want normal abstract consumables to display after user purchases
                    else if (storeItem.purchaseType == StoreItem.PurchaseType.ONE_TIME_PURCHASE_PERSISTANT ||
                             _purchaser.GetPurchaseTypeWithId(storeItem.iapId) == PurchaseType.NonConsumable)
                    {
                        Hide(false);
                    }

                }
            }

            _storeManager.onStoreItemPurchased += OnStoreItemPurchased;
        }

        void OnStoreItemPurchased(string storeItemId)
        {
            // Any purchase of the same store item hides a one-time banner, for example when it is
            // bought from the store screen instead of this banner.
            if (banner.StoreItemId == storeItemId && isOneTimePurchaseItem)
            {
                Hide(false);
            }
        }

        public override void OnClick()
        {
            base.OnClick();

            if (isPurchasing)
            {
                Debug.Log("Keep calm! Please wait another complete");
                return;
            }

            // Catches a limit reached since Initialize, and fades the banner out instead of hiding
            // it at once.
            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Debug.LogError("Reach limit times = " + profileBanner.clickTimes);
                Hide(true);
                return;
            }

            isPurchasing = true;
            _storeManager.PurchaseStoreItem(banner.StoreItemId, new StoreManager.MetaData
            {
                source = "main_menu_view",
                adsPlacement = WATCH_AD,
                listener = this,
                onPurchaseSuccess = OnPurchaseSuccess,
                onPurchaseFail = OnPurchaseFailed,
                onPurchaseCancelled = OnPurchaseCancelled
            });
        }
        
        private void OnPurchaseSuccess(string storeItemId, System.Collections.Generic.List<LanvaTia.GameKit.RewardSystem.Reward.Reward> rewards)
        {
            // The count is raised and saved before the limit check: with LimitTimes 1, the first
            // success makes clickTimes 1 and fades the banner out.
            profileBanner.clickTimes++;
            _gameData.SaveProfileData();

            if (profileBanner.clickTimes >= banner.LimitTimes)
            {
                Hide(true);
            }

            isPurchasing = false;
        }

        private void OnPurchaseFailed(string storeItemId, StoreFailedReason reason)
        {
            isPurchasing = false;
        }

        private void OnPurchaseCancelled(string storeItemId)
        {
            isPurchasing = false;
        }

        /// <summary>
        /// Makes the banner non-interactive and sets its alpha to 0, either at once or by a tween
        /// that starts from the captured alpha and lasts that many seconds (1 second from fully
        /// opaque); the GameObject stays active.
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

        /// <summary>
        /// Restores interactivity and alpha 1; the tween's duration equals the starting alpha, so
        /// from alpha 0 it completes immediately.
        /// </summary>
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
