/*
 * Keeps the item catalogue in a GameItemCollector and rebuilds it from VirtualGoodsConfig global
 * data whenever the injected GameData reports that profile data loaded or default data was
 * cleared. Each rebuild clears the collector, refills it, creates a fresh CurrencyGameItem from a
 * snapshot of all items, then raises OnDatabaseLoaded with the collector. Query methods and
 * properties forward straight to the collector, and the currency icon methods go through the
 * currency item with the injected AssetManager.
 */
using System;
using UnityEngine;
using LanvaTia.App.Core;
using TinyJSON;
using LanvaTia.App.Core.Data;
using Zenject;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.GameKit.InventoryManagement.Currency;

namespace LanvaTia.GameKit.VirtualGoods
{
    /// <summary>
    /// Carries the same collector instance the database holds, not a copy.
    /// </summary>
    public class GameItemDatabaseEventArg : EventArgs
    {
        public GameItemCollector ItemDatabase
        {
            get;
            set;
        }
    }

	public class GameItemDatabase : AbstractGameSystem 
	{
        GameItemCollector _itemDatabase = new GameItemCollector();

        [Inject]
        GameData _gameData;

        [Inject]
        AssetManager _assetManager;

        CurrencyGameItem _currencyItem;

        public EventHandler<GameItemDatabaseEventArg> OnDatabaseLoaded;

        /// <summary>
        /// Both events lead to the same rebuild, so resetting to defaults refreshes the catalogue
        /// just as loading a profile does.
        /// </summary>
        void Start()
        {
            this._gameData.OnProfileDataLoaded += this.OnProfileLoaded;
            this._gameData.OnDefaultDataCleared += this.OnProfileLoaded;
        }

        void OnProfileLoaded()
        {
            VirtualGoodsConfig config = this._gameData.GetGlobalData<VirtualGoodsConfig>();
            // Clearing first keeps items from a previous profile from lingering when the new
            // config no longer lists them.
            this._itemDatabase.ClearCollection();
            this._itemDatabase.AddCollection(config.virtualGoods);

            // initialize currency
            this._currencyItem = new CurrencyGameItem();
            // GetListItemDetail returns a new array, so the currency item gets the set of items
            // present at this point.
            this._currencyItem.Initialize(this._itemDatabase.GetListItemDetail);

            if (this.OnDatabaseLoaded != null)
            {
                this.OnDatabaseLoaded(this, new GameItemDatabaseEventArg() { ItemDatabase = this._itemDatabase });
            }
        }

        public GameItemCollector ItemDatabase
        {
            get
            {
                return this._itemDatabase;
            }
        }

        public GameItem GetItemWithId(string id)
        {
            return this._itemDatabase.GetItemWithId(id);
        }

        public GameItem[] GetItemWithType(GameItemType type)
        {
            return this._itemDatabase.GetItemWithType(type);
        }

        public GameItem[] GetItemWithType(string typeName)
        {
            return this._itemDatabase.GetItemWithType(typeName);
        }

        public GameItem[] GetItemWithTypeAndRarity(GameItemType type, RarityType rarity)
        {
            return this._itemDatabase.GetItemWithTypeAndRarity(type, rarity);
        }

        public GameItem[] GetItemWithTypeAndRarity(string typeName, string rariry)
        {
            return this._itemDatabase.GetItemWithTypeAndRarity(typeName,rariry);
        }

        /// <summary>
        /// Works only after the first rebuild, because _currencyItem is created there.
        /// </summary>
        public Sprite GetCurrencyIcon(string currencyId, CurrencyImageType imageType,bool isActive = true)
        {
            return this._currencyItem.GetCurrencyImageIcon(this._assetManager, currencyId, imageType, isActive);
        }

        /// <summary>
        /// Passes the sprite name in the currency id position, with the small image type and the
        /// active state.
        /// </summary>
        public Sprite GetCurrencyIcon(string spriteName)
        {
            return this._currencyItem.GetCurrencyImageIcon(this._assetManager, spriteName, CurrencyImageType.SMALL, true);
        }

        public string[] GetListItemId
        {
            get
            {
                return this._itemDatabase.GetListItemId;
            }
        }

        public GameItem[] GetListItemDetail
        {
            get
            {
                return this._itemDatabase.GetListItemDetail;
            }
        }
    }


}
