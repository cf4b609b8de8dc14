/*
 * Sells store items through three paths chosen by cost type: a rewarded ad, an item payment taken
 * from player storage, or a real-money purchase. For money purchases, a PurchaseProcess entry and
 * a StoreItemListener are registered before PurchaseManager is asked to buy. Its IPurchaseListener
 * callbacks map the product back to an IAP key, and InPurchaseProcess turns that key into the
 * store item. Success is handled in a coroutine that waits for HiveManager's initialization event,
 * then grants the reward bundle, records and saves the purchase, notifies and removes the item's
 * listeners, and sends tracking events. isPurchasing blocks new purchases until a callback clears
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Firebase.Analytics;
using Fingers.CSharp;
using Hearts.UI.GenericDialog;
using Libraries.LSharp;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Analytic;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.InAppPurchaser.Events;
using LanvaTia.App.InAppPurchaser.Interface;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using Zenject;

namespace LanvaTia.GameKit.Store
{
    public class StoreManager : AbstractGameSystem, IPurchaseListener
    {
        public interface IPurchaseReceiptListener { }

        /// <summary>
        /// Pairs a store item with the IAP id actually charged, which is the sale IAP id when a
        /// promotion applies, so that callbacks can find the item again.
        /// </summary>
        public struct PurchaseProcess
        {
            public string storeItemId;
            public string iapId;
        }

        [Inject] private GameData _gameData;
        [Inject] private PurchaseManager _purchase;
        [Inject] private LocalizationManager _localization;
        [Inject] private PlayerStorage _playerStorage;
        [Inject] private RewardManager _rewardManager;
        [Inject] private DialogManager _dialogMgr;
        [Inject] private GameEventManager _eventManager;
        [Inject] private AnalyticManager _analytic;
        [Inject] private HiveManager _hiveManager;
        [Inject] private AdvertisementManager _advertisement;
        [Inject] private ModuleManager _modules;
        /// <summary>
        /// Set by OnBootstrappingCompleted; HandlePurchase waits on it one frame at a time before
        /// granting anything.
        /// </summary>
        [SerializeField] private bool _bootstrappingCompleted = false;

        /// <summary>
        /// Set when a money purchase starts and checked by PurchaseStoreItem for every cost type;
        /// cleared in OnPurchaseFailed, and in HandlePurchase once the product resolves to a store
        /// item.
        /// </summary>
        public bool isPurchasing;

        public UserStore userStore
        {
            get { return _gameData.GetProfileData<UserStore>(); }
        }

        public StoreConfig store
        {
            get { return _gameData.GetGlobalData<StoreConfig>(); }
        }

        public delegate void StoreItemPurchased(string storeItemId);

        public event StoreItemPurchased onStoreItemPurchased;

        public delegate void StoreItemPurchaseFailed(string storeItemId);

        public event StoreItemPurchaseFailed onStoreItemPurchaseFailed;

        /// <summary>
        /// One entry per money purchase started here; callbacks consume the first entry whose iapId
        /// matches.
        /// </summary>
        public List<PurchaseProcess> _processes = new List<PurchaseProcess>();

        /// <summary>
        /// Listeners are matched by storeItemId, so every listener for the same item is notified
        /// and then removed by a single callback.
        /// </summary>
        private List<StoreItemListener> _storeItemListeners = new List<StoreItemListener>();

        private void Awake()
        {
            // Registration lets PurchaseManager deliver the IPurchaseListener callbacks below to
            // this object.
            _purchase.AddListener(this);
            _hiveManager.onInitializationComplete += OnBootstrappingCompleted;
        }

        private void OnDestroy()
        {
            _hiveManager.onInitializationComplete -= OnBootstrappingCompleted;
        }

        private void OnBootstrappingCompleted()
        {
            _bootstrappingCompleted = true;
        }

        public void WatchRewardAd(string placement, string bundleReward, MetaData meta, string storeItemId = "")
        {
            // On the ad's success callback, the bundle is granted and cached for the popup, and
            // the item is recorded with an empty IAP id so it does not count toward
            // UserStore.NumOfIAP; the caller callbacks run only after the popup sequence finishes.
            _advertisement.ShowRewardAd(placement, () =>
            {
                var rewards = _playerStorage.AddRewardBundle(bundleReward, "store purchase");
                _rewardManager.CacheChestForAnimation(bundleReward, rewards);
                userStore.Purchased(storeItemId, string.Empty);
                _eventManager.Track(GameEventType.SAVE, null);
                _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE, () =>
                {
                    // MetaData callbacks fire only when meta.listener is set; the store-wide
                    // events on this path carry the ad placement, not the store item id.
                    if (meta.listener != null)
                    {
                        if (meta.onWatchAdsSuccess != null)
                            meta.onWatchAdsSuccess();
                    }

                    if (onStoreItemPurchased != null)
                    {
                        onStoreItemPurchased(placement);
                    }
                });
            }, () =>
            {
                if (meta.listener != null)
                {
                    if (meta.onWatchAdsFailed != null)
                        meta.onWatchAdsFailed();
                }

                if (onStoreItemPurchaseFailed != null)
                {
                    onStoreItemPurchaseFailed(placement);
                }
            });
        }

        private void PurchaseProductWithStoreItemId(string storeItemId, MetaData meta)
        {
            isPurchasing = true;

            // Looks up the base item, then swaps in the sale IAP id when the active promotion has
            // a sale price for this item: a base iapId whose sale entry names another iapId
            // charges that second product.
            var store = _gameData.GetGlobalData<StoreConfig>().GetStoreItem(storeItemId);
            var iapId = store.iapId;
            var promotion = _gameData.GetGlobalData<StoreConfig>().GetSaleAvaliable();
            if (promotion != null)
            {
                var priceSaved = promotion.GetPriceSale(storeItemId);
                if (priceSaved != null)
                {
                    iapId = priceSaved.iapId;
                }
            }

            var listener = new StoreItemListener();
            listener.meta = meta;
            listener.storeItemId = storeItemId;

            // No analytics call here, because HandlePurchase logs the success itself; the fail and
            // cancel handlers log their own status.
            listener.OnPurchaseStoreItemSuccess = (id, rewards) =>
            {
                if (meta.listener != null)
                {
                    if (meta.onPurchaseSuccess != null)
                        meta.onPurchaseSuccess(id, rewards);
                }

                if (onStoreItemPurchased != null)
                {
                    onStoreItemPurchased(storeItemId);
                }
            };

            listener.OnPurchaseStoreItemFail = (id) =>
            {
                if (meta.listener != null)
                {
                    if (meta.onPurchaseFail != null)
                        meta.onPurchaseFail(id, StoreFailedReason.None);
                }

                if (onStoreItemPurchaseFailed != null)
                {
                    onStoreItemPurchaseFailed(storeItemId);
                }

                LogAnalytic(id, "purchase_fail", new List<Reward>());
            };

            listener.OnPurchaseStoreItemCancelled = (id) =>
            {
                if (meta.listener != null)
                {
                    if (meta.onPurchaseCancelled != null)
                        meta.onPurchaseCancelled(id);
                }

                LogAnalytic(id, "purchase_cancelled", new List<Reward>());
            };

            // Both the listener and the process entry are stored before the purchase call, so a
            // callback arriving at any point after the request can find them.
            _storeItemListeners.Add(listener);

            _processes.Add(new PurchaseProcess()
            {
                storeItemId = storeItemId,
                iapId = iapId
            });
            _purchase.PurchaseProductWithId(iapId);
        }

        public void RemovePurchaseListener(object listener)
        {
            // Matches are collected first and removed afterwards; == on object compares
            // references, so only listeners registered with this exact meta.listener are dropped.
            // Their PurchaseProcess entries remain, so a later callback still grants the rewards
            // but notifies no one.
            List<StoreItemListener> tobeRemoved = new List<StoreItemListener>();
            foreach (var storeListener in _storeItemListeners)
            {
                if (storeListener.meta != null && storeListener.meta.listener == listener)
                {
                    tobeRemoved.Add(storeListener);
                }
            }

            _storeItemListeners.RemoveAll((x) => tobeRemoved.Contains(x));
        }

        private void LogAnalytic(string storeItemId, string status, List<Reward> rewards)
        {
            var storeItem = store.GetStoreItem(storeItemId);

            // InAppBundles is searched by the base IAP id; FirstOrDefault on key-value pairs
            // returns a pair with a null Value when nothing matches, which the next line guards.
            var v = _gameData.GetGlobalData<PurchaseConfig>().InAppBundles
                .FirstOrDefault(x => x.Key == storeItem.iapId);
            var productId = v.Value != null && v.Value.productId != null ? v.Value.productId.getId : string.Empty;


            // defaultPrice is always the base product's price; price switches to the sale
            // product's price, and salestate to "sales", only when a promotion sale covers this
            // item.
            var defaultPrice = _purchase.GetPriceWithId(storeItem.iapId);
            var price = defaultPrice;
            var salestate = "no_sales";
            var promotion = _gameData.GetGlobalData<StoreConfig>().GetSaleAvaliable();
            if (promotion != null)
            {
                var priceSaved = promotion.GetPriceSale(storeItemId);
                if (priceSaved != null)
                {
                    price = _purchase.GetPriceWithId(priceSaved.iapId);
                    salestate = "sales";
                }
            }

            // One analytics event is sent per listener still registered for the item, each
            // carrying that listener's meta.source; with no listeners, nothing is sent. The gem
            // count sums the quantities of rewards whose RewardId is "Gem".
            var listeners = GetStoreItemListener(storeItemId);
            foreach (var listener in listeners)
            {
                var gems = rewards.Where(x => x.RewardId == "Gem").Sum(x => x.GetItemQuantity(true));
                this._analytic.SendAnalyticsEvent("iapu", listener.meta.source, productId, gems, price, status, salestate, defaultPrice);
            }
        }

        public void OnPurchaseSuccess(IPurchasedProduct purchasedProduct)
        {
            // Handling runs as a coroutine so it can wait for bootstrapping without blocking the
            // purchase callback.
            StartCoroutine(HandlePurchase(purchasedProduct));
        }

        public void OnInitialized(List<IPurchasedProduct> productMeta)
        {
        }

        public void OnInitializeFailed(InitPurchaseResult result)
        {
        }

        public void OnPurchaseFailed(IPurchasedProduct purchasedProduct, PurchaseFailedReason reason)
        {
            // The flag is cleared before the lookup, so any failure callback frees the store for
            // new purchases even when no store item matches.
            isPurchasing = false;
            var iapId = _purchase.GetProductKeyWithProductId(purchasedProduct.ProductId);
            // Consumes the matching PurchaseProcess; an unresolved product ends here with no
            // tracking and no listener calls.
            var storeItem = InPurchaseProcess(iapId, true);
            if (storeItem == null) return;

            Dictionary<string, object> param = CreateTrackingData(purchasedProduct, storeItem);
            param.Add("reason", reason);
            _eventManager.Track(GameEventType.PURCHASE_FAILED, param);
            var listeners = GetStoreItemListener(storeItem.id);
            foreach (var listener in listeners)
            {
                // UserCancelled goes to the cancel handler and every other reason goes to the fail
                // handler. Removing from _storeItemListeners inside the loop works because
                // GetStoreItemListener returns a separate list.
                if (reason == PurchaseFailedReason.UserCancelled)
                {
                    if (listener.OnPurchaseStoreItemCancelled != null)
                        listener.OnPurchaseStoreItemCancelled(storeItem.id);
                }
                else
                {
                    if (listener.OnPurchaseStoreItemFail != null)
                        listener.OnPurchaseStoreItemFail(storeItem.id);
                }

                _storeItemListeners.Remove(listener);
            }
        }

        public void OnRestored(bool isSuccess)
        {
        }

        private Dictionary<string, object> CreateTrackingData(IPurchasedProduct purchasedProduct, StoreItem storeItem)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            var purchasedKey = _purchase.GetProductKeyWithProductId(purchasedProduct.ProductId);
            var product = _purchase.GetProductWithProductId(purchasedProduct.ProductId);
            var defaultPrice = String.Empty;
            var price = String.Empty;
            var salestate = "no_sales";
            // Both prices start as the purchased product's localized price string, or stay empty
            // when the product or its metadata is missing.
            if (product != null && product.ProductMeta != null)
            {
                defaultPrice = price = product.ProductMeta.localizedPriceString;
            }

            param.Add("productKey", purchasedKey);
            param.Add("productId", purchasedProduct.ProductId);
            param.Add("metadata", purchasedProduct.MetaData);

            var promotion = _gameData.GetGlobalData<StoreConfig>().GetSaleAvaliable();
            if (promotion != null)
            {
                var priceSaved = promotion.GetPriceSale(storeItem.id);
                // On sale, price keeps the purchased sale product's string and defaultPrice
                // becomes the price of the base item's iapId.
                if (priceSaved != null)
                {
                    defaultPrice = _purchase.GetPriceWithId(storeItem.iapId);
                    salestate = "sales";
                }
            }

            param.Add("defaultPrice", defaultPrice);
            param.Add("price", price);
            param.Add("salestate", salestate);
            return param;
        }

        private StoreItem InPurchaseProcess(string iapId, bool remove)
        {
            // Entries compare by ordinal iapId; with no entry, the item is looked up in the store
            // config by IAP id instead, so products not started through
            // PurchaseProductWithStoreItemId still resolve.
            var count = _processes.Count(p => string.CompareOrdinal(p.iapId, iapId) == 0);
            if (count <= 0)
                return store.GetStoreItemByIAP(iapId);
            PurchaseProcess process = _processes.First(p => string.CompareOrdinal(p.iapId, iapId) == 0);
            if (remove)
                _processes.Remove(process);
            return store.GetStoreItem(process.storeItemId);
        }

        private IEnumerator HandlePurchase(IPurchasedProduct purchasedProduct)
        {
            // Polls each frame until HiveManager reports that initialization is complete; rewards
            // are not granted before that.
            while (!_bootstrappingCompleted)
            {
                yield return null;
            }


            var iapId = _purchase.GetProductKeyWithProductId(purchasedProduct.ProductId);

            var storeItem = InPurchaseProcess(iapId, true);
            if (storeItem == null) yield break;

            isPurchasing = false;
            var rewards = _playerStorage.AddRewardBundle(storeItem.rewardBundle, "store purchase");
            // Unlike ad and item purchases, the IAP id is recorded here, so money purchases count
            // toward NumOfIAP; the profile is saved before any listener is told.
            userStore.Purchased(storeItem.id, iapId);
            _gameData.SaveProfileData();

            _eventManager.Track(GameEventType.SAVE, null);

            // Notifies and removes the item's listeners, and shows the restore dialog after a
            // restored purchase that contains the remove-ads reward.
            Action onComplete = () =>
            {
                var listeners = GetStoreItemListener(storeItem.id);
                foreach (var listener in listeners)
                {
                    if (listener.OnPurchaseStoreItemSuccess != null)
                        listener.OnPurchaseStoreItemSuccess(storeItem.id, rewards);

                    _storeItemListeners.Remove(listener);
                }

                if (purchasedProduct.Status == PurchaseStatus.Restoring && IsRemoveAdsReward(storeItem, rewards))
                {
                    ShowRestoreSuccess();
                }
            };

            // With the chest animation, onComplete runs only after the popup sequence ends;
            // without it, onComplete runs at once, before the analytics and tracking below.
            bool chestAnimation = CheckShowChestAnimation(storeItem, rewards);
            if (chestAnimation)
            {
                _rewardManager.CacheChestForAnimation(storeItem.rewardBundle, rewards);
                _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE, onComplete);
            }
            else
            {
                onComplete();
            }

            LogAnalytic(storeItem.id, "purchase_succesful", rewards);

            Dictionary<string, object> iapInfo = CreateTrackingData(purchasedProduct, storeItem);
            iapInfo.Add("receipt", purchasedProduct.Receipt);
            iapInfo.Add("transactionID", purchasedProduct.TransactionId);

            // Tracking carries the receipt and transaction id; only the Purchasing and Restoring
            // statuses produce an event.
            if (purchasedProduct.Status == PurchaseStatus.Purchasing)
            {
                _eventManager.Track(GameEventType.PURCHASE_SUCCESFULLY, iapInfo);
            }
            else if (purchasedProduct.Status == PurchaseStatus.Restoring)
            {
                _eventManager.Track(GameEventType.RESTORE_SUCCESFULLY, iapInfo);
            }
        }

        private void ShowRestoreSuccess()
        {
            string title = _localization.GetString(178289108);
            string msg = _localization.GetString(-1310018874);
            _dialogMgr.ShowMessageDialog(title, null, msg, false);
        }

        private bool CheckShowChestAnimation(StoreItem store, List<Reward> rewards)
        {
            var isRemoveAds = IsRemoveAdsReward(store, rewards);
            if (isRemoveAds)
            {
                // A remove-ads reward animates only while the Setting or Store dialog is
                // presented; any other reward list animates whenever it is non-empty.
                if (_modules.IsPresenting(Dialogs.Setting) || _modules.IsPresenting(Dialogs.Store))
                {
                    return true;
                }

                return false;
            }

            return rewards.Count > 0;
        }

        private bool IsRemoveAdsReward(StoreItem store, List<Reward> rewards)
        {
            // Decided only from the granted rewards; the store item argument is not consulted.
            return rewards.Any(x => x.rewardId == "remove_advertise");
        }


        public void AddStoreItemListener(StoreItemListener listener)
        {
            _storeItemListeners.Add(listener);
        }

        public List<StoreItemListener> GetStoreItemListener(string storeItemId)
        {
            // Returns a new list, so callers can remove entries from _storeItemListeners while
            // iterating over it.
            return _storeItemListeners.Where(s => s.storeItemId == storeItemId).ToList();
        }

        public void PurchaseStoreItem(string storeItemId, MetaData meta)
        {
            // The guard applies to every cost type, even though only money purchases set
            // isPurchasing.
            if (isPurchasing)
            {
                Debug.LogError("Hold on, hold on! Wait for other purchases completed!");
                return;
            }

            var storeItem = _gameData.GetGlobalData<StoreConfig>().GetStoreItem(storeItemId);
            // An unknown id reports StoreFailedReason.None to the caller only; the store-wide
            // failure event is not raised.
            if (storeItem == null)
            {
                if (meta.listener != null)
                {
                    if (meta.onPurchaseFail != null)
                        meta.onPurchaseFail(storeItemId, StoreFailedReason.None);
                }

                return;
            }

            if (storeItem.costType == StoreItem.CostType.WATCH_AD)
            {
                // If the ad is not ready, nothing happens and no callback is made.
                if (_advertisement.IsRewardedAdsReady(meta.adsPlacement))
                {
                    WatchRewardAd(meta.adsPlacement, storeItem.rewardBundle, meta, storeItem.id);
                }
            }
            else if (storeItem.costType == StoreItem.CostType.MONEY)
            {
                // The money purchase proceeds only when OnCheckPriceCache returns false; otherwise
                // a localized message dialog is shown with an empty button action.
                if (!_purchase.OnCheckPriceCache())
                {
                    PurchaseProductWithStoreItemId(storeItem.id, meta);
                }
                else
                {
                    string title = _localization.GetString(863447944);
                    string msg = _localization.GetString(-1463984528);
                    string ok = _localization.GetString(-1310018874);
                    _dialogMgr.ShowMessageDialogTitle(title, msg, () =>
                    {
                    }, ok, false);
                }
            }
            else if (storeItem.costType == StoreItem.CostType.ITEM)
            {
                var itemCost = storeItem.itemCost;
                var item = _playerStorage.GetItemWithId(itemCost.itemId);
                // The cost is taken by adding a negative quantity: holding 7 of an item that costs
                // 5 leaves 2. A missing item or a smaller quantity fails with
                // StoreFailedReason.NEC.
                if (item != null && item.Quantity >= itemCost.quantity)
                {
                    _playerStorage.AddItem(itemCost.itemId, -itemCost.quantity, "store purchase");
                    var rewards = _playerStorage.AddRewardBundle(storeItem.rewardBundle, "store purchase");
                    _rewardManager.CacheChestForAnimation(storeItem.rewardBundle, rewards);
                    userStore.Purchased(storeItem.id, string.Empty);
                    _eventManager.Track(GameEventType.SAVE, null);
                    _rewardManager.QueryForRewardAnimation(BundleRewardGiveType.POPUP_SEQUENCE, () =>
                    {
                        if (meta.listener != null)
                        {
                            if (meta.onPurchaseSuccess != null)
                                meta.onPurchaseSuccess(storeItem.id, rewards);
                        }

                        if (onStoreItemPurchased != null)
                        {
                            onStoreItemPurchased(storeItemId);
                        }
                    });
                }
                else
                {
                    if (meta.listener != null)
                    {
                        if (meta.onPurchaseFail != null)
                            meta.onPurchaseFail(storeItem.id, StoreFailedReason.NEC);
                    }

                    if (onStoreItemPurchaseFailed != null)
                    {
                        onStoreItemPurchaseFailed(storeItemId);
                    }
                }
            }
        }

        /// <summary>
        /// Per-purchase callbacks matched to a store item by storeItemId; OnPurchaseFailed and
        /// HandlePurchase remove each one after calling it.
        /// </summary>
        public class StoreItemListener
        {
            public string storeItemId;
            public MetaData meta;
            public Action<string> OnPurchaseStoreItemCancelled;
            public Action<string> OnPurchaseStoreItemFail;
            public Action<string, List<Reward>> OnPurchaseStoreItemSuccess;
        }

        /// <summary>
        /// Caller context: source goes into analytics, and adsPlacement selects the rewarded ad.
        /// listener gates every callback, which fires only when it is non-null, and identifies the
        /// entries RemovePurchaseListener drops.
        /// </summary>
        public class MetaData
        {
            public string source;

            public string adsPlacement;

            public Action<string, List<Reward>> onPurchaseSuccess;
            public Action<string, StoreFailedReason> onPurchaseFail;
            public Action<string> onPurchaseCancelled;
            public Action onWatchAdsSuccess;
            public Action onWatchAdsFailed;
            public object listener;
        }
    }
}
