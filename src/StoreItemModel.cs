/*
 * Builds the display state of one store entry. Gen looks the item up by id and passes it to Fill.
 * Fill works out the normal and sale price text and whether the entry is shown, disabled or
 * hidden. It draws on the active sale, the purchase manager's prices, the user's purchase record
 * and, for items not yet bought, the reward bundle, character set and player storage. Fill changes
 * the model it is given and returns that same model, so an existing model can be refreshed by
 * calling Fill again.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.App.InAppPurchaser;
using LanvaTia.App.InAppPurchaser.Interface;
using System;
using System.Linq;
using UnityEngine;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem.Reward;
using LanvaTia.GameKit.Store;

[Serializable]
public class StoreItemModel
{
    public StoreItem   masterData = new StoreItem();
    
    public enum DisplayMode
    {
        SHOW,
        DISABLE,
        HIDE

    }


    [Header("Store Config")]
    public bool                 iSale;
    public string               price;
    public string               salePrice;
    public bool                 iCachePrice;

    [Header("View")] 
    public string           sprite;
    /// <summary>
    /// A new model starts as SHOW, the enum's first value; Fill only assigns this field in some
    /// branches and otherwise leaves it as it was.
    /// </summary>
    public DisplayMode      display;
    public bool             isBackup;
    public Action           OnRefesh;
    public Action<StoreItemView>       OnClick;
    
    public static StoreItemModel Gen(bool isBackup, string storeItemId, StoreConfig store, UserStore userStore, PurchaseManager purchase, GameData gameData, PlayerStorage playerStorage)
    {
        var model = new StoreItemModel()
        {
            isBackup    = isBackup,
            masterData  = store.GetStoreItem(storeItemId),
        };
        // Gen sets only isBackup and masterData itself and leaves every derived field to Fill.
        return Fill(model, store, userStore, purchase, gameData, playerStorage);
    }


    public static StoreItemModel Fill(StoreItemModel model, StoreConfig store, UserStore userStore, PurchaseManager purchase, GameData gameData, PlayerStorage playerStorage)
    {
        var data    = model.masterData;
        var sale    = store.GetSaleAvaliable();
        model.masterData = data;
        // When no sale is active, sale is null, so priceSale is null and iSale ends up false.
        var priceSale   = sale?.GetPriceSale(data.id);
        
        model.iSale  = (priceSale != null);

        
        switch (data.costType)
        {
            case StoreItem.CostType.MONEY:
                // Real-money items take their localized price string from the purchase manager,
                // using the item's IAP id, and the sale IAP id for the sale price.
                model.price     = purchase.GetPriceWithId(data.iapId);
                if (priceSale != null)
                {
                    model.salePrice = purchase.GetPriceWithId(priceSale.iapId);    
                }
                break;
            case StoreItem.CostType.ITEM:

                var it      = data.itemCost;
                var sprite  = it.itemId.ToLower();
                // Item-cost prices are rich text: a quantity of 5 with item id "Gem" gives
                // 5<sprite name="gem2">.
                model.price = it.quantity + "<sprite name=\"" + sprite + "2\">";
                if (priceSale != null)
                {
                    model.salePrice = priceSale.itemCost.quantity + "<sprite name=\"" + sprite + "2\">";
                }
                break;
        }

        // Stores the purchase manager's price-cache check so the view can read it alongside the
        // price strings.
        model.iCachePrice = purchase.OnCheckPriceCache();

        // For an already bought item, one-time purchases are hidden and persistent ones are
        // disabled. Other types are disabled only when the store reports them as NonConsumable;
        // otherwise display is left unchanged.
        switch (userStore.AlreadyPurchased(data.id))
        {
            case true:
                switch (model.masterData.purchaseType)
                {  
                    
                    case StoreItem.PurchaseType.ONE_TIME_PURCHASE:
                        model.display = DisplayMode.HIDE;
                        break;
                    
                    case StoreItem.PurchaseType.ONE_TIME_PURCHASE_PERSISTANT:
                        model.display = DisplayMode.DISABLE;
                        break;
                    
                    default:
                        var iapId = purchase.GetPurchaseTypeWithId(data.iapId);
                        switch (iapId)
                        {
                            case PurchaseType.NonConsumable:
                                model.display = DisplayMode.DISABLE;
                                break;
                        }
                        break;
                }
                break;
            default:
                
                // Items that are not yet bought and are not repeat purchases can still count as
                // owned if their reward is already held.
                if (model.masterData.purchaseType != StoreItem.PurchaseType.REPEAT_PURCHASE)
                {
                    var characterSet   = gameData.GetGlobalData<Hearts.OpponentCharacterSet>();
                    var config          = gameData.GetGlobalData<GameRewardConfig>();
                    var bundle = config.bundles.FirstOrDefault(x => x.bundleId == model.masterData.rewardBundle);
                    if (bundle != null)
                    {
                        var rewards = bundle.GetRewards(true);
                        // Only single-reward bundles are checked; bundles with several rewards
                        // leave display unchanged.
                        if (rewards.Count == 1)
                        {
                            var aldPurchased = (characterSet.Find(rewards[0].rewardId) != null);
                            var hasItem = (playerStorage.GetItemWithId(rewards[0].RewardId) != null);
                            // Both the character set entry and the storage item must exist before
                            // the entry is hidden or disabled.
                            if (aldPurchased && hasItem)
                            {
                                switch (model.masterData.purchaseType)
                                {  
                    
                                    case StoreItem.PurchaseType.ONE_TIME_PURCHASE:
                                        model.display = DisplayMode.HIDE;
                                        break;
                    
                                    case StoreItem.PurchaseType.ONE_TIME_PURCHASE_PERSISTANT:
                                        model.display = DisplayMode.DISABLE;
                                        break;
                                }
                            }
                        }
                    }
                    
                }
                
                break;
        }
        
        return model;
    }
}
