/*
 * Dialog that offers store items for a currency until the player holds a required amount. It lists
 * the configured items in a grid store tab, shows the remaining shortfall, and hides itself once
 * the balance covers the amount. Item clicks start store purchases; success refreshes the affected
 * item models, rechecks the balance and logs analytics, and ad rewards reach the same balance
 * check. OnShow must run first, because it sets the currency id and amount that the config, item
 * and balance properties read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hearts.UI.GenericDialog;
using UnityEngine;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Data;
using LanvaTia.App.InAppPurchaser.Data;
using LanvaTia.App.Localization;
using LanvaTia.GameKit;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.Store;
using LanvaTia.GameKit.VirtualGoods;
using Zenject;
using TMPro;
public class NECDialog : BaseDialog
{
    public TextMeshProUGUI _txtContent;
    public StoreTabBodyNEC storeTab;

    [Inject] protected AssetManager _assetManager;
    [Inject] protected AdvertisementManager _advertisement;
    [Inject] protected GameData _gameData;
    [Inject] protected PurchaseManager _purchase;
    [Inject] protected StoreManager _storeManager;
    [Inject] protected LocalizationManager _localization;
    [Inject] protected DialogManager _dialog;
    [Inject] protected PlayerStorage _playerStorage;
    [Inject] protected RewardManager _reward;
    [Inject] protected GameItemDatabase _itemDatabase;
    [Inject] protected LanvaTia.App.Core.Analytic.AnalyticManager _analytic;
    public const string ASSET_BUNDLE = "nec_dialog";
    public const string WATCH_AD = "nec_watch_ad";

    /// <summary>
    /// OnShow fills the instance below from positional args rather than receiving a ShowArg.
    /// </summary>
    public class ShowArg
    {
        public string currencyId;
        public int amount;
    }

    public enum HideMode
    {
        Normal,
        PurchaseSuccess,
        WatchAdSuccess
    }

    /// <summary>
    /// Every Hide call in this class leaves hideMode at Normal.
    /// </summary>
    public class HideArg
    {
        public HideMode hideMode = HideMode.Normal;

    }
    private ShowArg _showArg = new ShowArg();


    /// <summary>
    /// Rebuilt on each OnShow; purchase callbacks search it by store item id to refresh models.
    /// </summary>
    private List<StoreItemModel> listStoreItemModel = new List<StoreItemModel>();


    /// <summary>
    /// This property and the ones below read fresh from GameData or PlayerStorage on every access.
    /// </summary>
    private NECConfig NecConfig
    {
        get { return _gameData.GetGlobalData<NECConfig>(); }
    }
    private NECItem NecItem
    {
        get { return NecConfig.GetNEC(_showArg.currencyId); }
    }
    private StoreConfig _store
    {
        get
        {
            return _gameData.GetGlobalData<StoreConfig>();
        }
    }
    private UserStore _userStore
    {
        get
        {
            return _gameData.GetProfileData<UserStore>();
        }
    }
    /// <summary>
    /// Player's balance of the current currency, truncated to int by the cast.
    /// </summary>
    private int ValueCurrency
    {
        get { return (int)_playerStorage.GetQuantityForItem(_showArg.currencyId); }
    }



    /// <summary>
    /// Args are positional: amount first as an int (default 5), currency id second as a string
    /// (default "Gem"); a value of another type makes the cast throw. For example, OnShow(20) asks
    /// for 20 Gem.
    /// </summary>
    public override void OnShow(params object[] args)
    {

        base.OnShow(args);
        _showArg.amount = args.Length > 0 ? (int)args[0] : 5;
        _showArg.currencyId = args.Length > 1 ? (string)args[1] : "Gem";
        listStoreItemModel = new List<StoreItemModel>();
        // One model per store item listed for the currency in NECConfig, each routing clicks to
        // OnClickItem.
        foreach (var itemId in NecItem.storeItems)
        {
            var item = StoreItemModel.Gen(false, itemId, _store, _userStore, _purchase, _gameData, _playerStorage);
            item.OnClick = OnClickItem;
            listStoreItemModel.Add(item);
        }

        // The tab config's own item list stays empty; the displayed items come from
        // tabModel.items.
        var tabModel = new TabItemModel();
        tabModel.header = "NEC";
        tabModel.tab = new StoreConfig.Tab()
        {
            name = "NEC",
            type = StoreConfig.TabType.Grid,
            order = 1,
            isShow = true,
            items = new List<StoreConfig.ItemOfTab>(),
        };
        tabModel.items = listStoreItemModel;
        storeTab.SetModel(tabModel);
        storeTab.OnSelected(true);

        // UpdateText, called just after, replaces this with the remaining shortfall.
        if (_txtContent != null)
        {
            _txtContent.text = string.Format(_localization.GetString(1999618148), _showArg.amount);
        }
        UpdateText();

    }

    /// <summary>
    /// Unregisters this dialog, which each purchase request passes to StoreManager as its listener,
    /// before the base hide.
    /// </summary>
    public override void OnHide(params object[] args)
    {
        _storeManager.RemovePurchaseListener(this);
        base.OnHide(args);
    }

    public override void OnBackKeyPressed()
    {
        Hide(new HideArg());
        // The analytics value is the Gem balance whichever currency the dialog was opened for.
        _analytic.SendAnalyticsEvent("necr", "close", String.Empty, String.Empty, _playerStorage.GetQuantityForItem("Gem"));
    }

    /// <summary>
    /// Opens the store dialog without hiding this one.
    /// </summary>
    public void OnClickMoreOpition()
    {
        _dialog.Show(Dialogs.Store);
        _analytic.SendAnalyticsEvent("necr", "more_options", String.Empty, String.Empty, _playerStorage.GetQuantityForItem("Gem"));
    }


    /// <summary>
    /// Runs after a purchase succeeds and after an ad reward. For example, with amount 5 and
    /// balance 3 the dialog stays open; once the balance reaches 5 or more it hides.
    /// </summary>
    private void CurrencyChanged()
    {
        UpdateText();
        if (ValueCurrency >= _showArg.amount)
        {
            Hide(new HideArg());
        }
    }

    /// <summary>
    /// With amount 5 and balance 3, dif is 2 and fills the localized format; at zero or below the
    /// text is cleared.
    /// </summary>
    private void UpdateText()
    {
        int dif = _showArg.amount - ValueCurrency;
        if (dif > 0)
        {
            _txtContent.text = string.Format(_localization.GetString(1999618148), dif);
        }
        else
        {
            _txtContent.text = String.Empty;
        }
    }

    /// <summary>
    /// Logs whether the item is an ad or a pack, then hands the purchase to StoreManager with this
    /// dialog's callbacks. Ad success goes straight to CurrencyChanged, skipping the model refresh
    /// and analytics done in OnPurchaseSuccess.
    /// </summary>
    public void OnClickItem(StoreItemView itemView)
    {
        var storeItem = itemView.Model.masterData;
        if (storeItem.costType == StoreItem.CostType.WATCH_AD)
        {
            _analytic.SendAnalyticsEvent("necr", "watch_ad", String.Empty, String.Empty, _playerStorage.GetQuantityForItem("Gem"));
        }
        else
        {
            _analytic.SendAnalyticsEvent("necr", "coin_pack", String.Empty, String.Empty, _playerStorage.GetQuantityForItem("Gem"));
        }
        _storeManager.PurchaseStoreItem(storeItem.id, new StoreManager.MetaData()
        {
            source = ASSET_BUNDLE,
            adsPlacement = WATCH_AD,
            listener = this,
            onPurchaseSuccess = OnPurchaseSuccess,
            onPurchaseFail = OnPurchaseFailed,
            onPurchaseCancelled = OnPurchaseCancelled,
            onWatchAdsSuccess = CurrencyChanged,
        });

    }


    /// <summary>
    /// The cost is "watch_ad", the item quantity, or the IAP price string, replaced by the sale
    /// price when an active sale has one for this item. The currency is the cost item id for item
    /// costs and the cost type name otherwise, lowercased. The product id is empty when no bundle
    /// matches or it has no product id.
    /// </summary>
    private void LogAnalytic(string storeItemId, List<Reward> rewards)
    {
        var storeItem = _store.GetStoreItem(storeItemId);
        string whereFrom = string.Empty;
        // An empty reward list gives an empty string; one reward gives just its id, two give "a,b".
        string rewardIds = string.Join(",", rewards.Select(x => x.rewardId).ToArray());
        string cost = string.Empty;

        if (storeItem.costType == StoreItem.CostType.WATCH_AD)
        {
            cost = "watch_ad";
        }
        else if (storeItem.costType == StoreItem.CostType.ITEM)
        {
            cost = storeItem.itemCost.quantity + string.Empty;
        }
        else
        {
            var price = _purchase.GetPriceWithId(storeItem.iapId);
            cost = price;
            var sale = _store.GetSaleAvaliable();
            if (sale != null)
            {
                var priceSale = sale.GetPriceSale(storeItemId);
                if (priceSale != null)
                {
                    cost = _purchase.GetPriceWithId(priceSale.iapId);
                }
            }
        }
        var product = _gameData.GetGlobalData<PurchaseConfig>().InAppBundles.FirstOrDefault(x => x.Key == storeItem.iapId).Value;
        string itemId = product != null && product.productId != null ? product.productId.getId : string.Empty;
        string currency = storeItem.costType == StoreItem.CostType.ITEM ? storeItem.itemCost.itemId : storeItem.costType + string.Empty;
        currency = currency.ToLower();
        _analytic.SendAnalyticsEvent("stp", whereFrom, itemId, rewardIds, cost, new string[] { currency });
    }

    /// <summary>
    /// Ignores unknown ids. Otherwise it refills every matching model from current config and
    /// profile data and fires its refresh callback so views update. It then rechecks the balance,
    /// which may hide the dialog, before logging.
    /// </summary>
    public void OnPurchaseSuccess(string storeItemId, List<Reward> rewards)
    {
        var storeItem = _store.GetStoreItem(storeItemId);
        if (storeItem == null) return;

        var storeItemModels = FindStoreItemModels(storeItem.id);

        foreach (var storeItemModel in storeItemModels)
        {
            StoreItemModel.Fill(storeItemModel, _store, _userStore, _purchase, _gameData, _playerStorage);
            if (storeItemModel.OnRefesh != null)
                storeItemModel.OnRefesh();
        }

        CurrencyChanged();
        LogAnalytic(storeItemId, rewards);

    }

    /// <summary>
    /// Shows a localized error dialog; the failure reason goes only to the log.
    /// </summary>
    public void OnPurchaseFailed(string storeItemId, StoreFailedReason reason)
    {
        Debug.LogError("Can not purchase: " + reason);
        var title = _localization.GetString(863447944);
        var content = _localization.GetString(923227786);
        _dialog.ShowMessageDialogTitle(title, content, null, string.Empty, false);
    }


    public void OnPurchaseCancelled(string storeItemId)
    {
        Debug.LogError("User cancel purchase");
    }

    /// <summary>
    /// Returns every match, so duplicate ids in the config are all refreshed.
    /// </summary>
    private List<StoreItemModel> FindStoreItemModels(string storeItemId)
    {
        return listStoreItemModel.Where(x => x.masterData.id == storeItemId).ToList();
    }

    private StoreItemModel FindStoreItemModel(string storeItemId)
    {
        return listStoreItemModel.FirstOrDefault(x => x.masterData.id == storeItemId);
    }



}
