using System.Collections.Generic;
using System.Linq;
using Hearts.UI.GenericDialog;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Localization;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.Store;
using Zenject;

/// <summary>
/// The store (Dialogs.Store): one tab per shown StoreConfig tab in tab order, headed by its name's
/// Store_Context text and listing its items in item order. The optional argument names the tab to
/// open on, else the first opens. A click buys the item through StoreManager; an item that costs
/// more currency than the player holds opens the NEC dialog for its cost, any other failure a
/// message.
/// </summary>
public class StoreDialog : BaseDialog
{
    public const string ASSET_BUNDLE = "store_dialog";
    public const string WATCH_AD = "store_watch_ad";

    public TabView tabView;

    [Inject] protected GameData _gameData;
    [Inject] protected PurchaseManager _purchase;
    [Inject] protected StoreManager _storeManager;
    [Inject] protected LocalizationManager _localization;
    [Inject] protected DialogManager _dialog;
    [Inject] protected PlayerStorage _playerStorage;
    [Inject] protected GameEventManager _gameEvent;

    private readonly List<TabItemModel> _tabs = new List<TabItemModel>();

    private StoreConfig _store
    {
        get { return _gameData.GetGlobalData<StoreConfig>(); }
    }

    private UserStore _userStore
    {
        get { return _gameData.GetProfileData<UserStore>(); }
    }

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);

        tabView.Clear();
        _tabs.Clear();
        foreach (var tab in _store.tabs.Where(t => t.isShow).OrderBy(t => t.order))
        {
            var items = tab.items.OrderBy(i => i.order).Select(i =>
            {
                var item = StoreItemModel.Gen(i.isBackup, i.storeItemId, _store, _userStore, _purchase, _gameData, _playerStorage);
                item.OnClick = OnClickItem;
                return item;
            }).ToList();
            _tabs.Add(new TabItemModel { tab = tab, header = _localization.GetString(StoreItemView.CONTEXT, tab.name), items = items });
        }
        tabView.AddTabs(_tabs);

        string tabName = args.Length > 0 ? args[0] as string : null;
        int index = _tabs.FindIndex(t => t.tab.name == tabName);
        if (index > 0)
        {
            tabView.SelectTab(index);
            tabView.items[0].header.Selected(false);
        }

        _gameEvent.Track(Event.StoreDialog_Opened, Modules.GetName(Dialogs.Store));
    }

    public override void OnHide(params object[] args)
    {
        _storeManager.RemovePurchaseListener(this);
        base.OnHide(args);
    }

    public void OnClickItem(StoreItemView itemView)
    {
        _storeManager.PurchaseStoreItem(itemView.Model.masterData.id, new StoreManager.MetaData()
        {
            source = ASSET_BUNDLE,
            adsPlacement = WATCH_AD,
            listener = this,
            onPurchaseSuccess = OnPurchaseSuccess,
            onPurchaseFail = OnPurchaseFailed,
            onPurchaseCancelled = OnPurchaseCancelled,
            onWatchAdsSuccess = Refresh,
        });
    }

    public void OnPurchaseSuccess(string storeItemId, List<Reward> rewards)
    {
        Refresh();
    }

    public void OnPurchaseFailed(string storeItemId, StoreFailedReason reason)
    {
        if (reason == StoreFailedReason.NEC)
        {
            var cost = _store.GetStoreItem(storeItemId).itemCost;
            _dialog.Show(Dialogs.NEC, (int)cost.quantity, cost.itemId);
            return;
        }
        UnityEngine.Debug.Log("Can not purchase " + storeItemId + ": " + reason);
        _dialog.ShowMessageDialogTitle(_localization.GetString(863447944), _localization.GetString(923227786), null, string.Empty, false);
    }

    public void OnPurchaseCancelled(string storeItemId)
    {
        UnityEngine.Debug.Log("User cancel purchase " + storeItemId);
    }

    /// <summary>
    /// Prices, sale and owned state of every item again, then each tab's visible items.
    /// </summary>
    private void Refresh()
    {
        foreach (var tab in _tabs)
        {
            foreach (var item in tab.items)
            {
                StoreItemModel.Fill(item, _store, _userStore, _purchase, _gameData, _playerStorage);
                if (item.OnRefesh != null)
                    item.OnRefesh();
            }
            if (tab.OnRefesh != null)
                tab.OnRefesh();
        }
    }
}
