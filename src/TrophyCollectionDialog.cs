/*
 * Lists the player's trophies in a grid whenever the dialog is shown. OnShow hides every pooled
 * cell, then for each stored item of type "CollectionTrophy" reuses a pooled cell or creates a new
 * one. It looks up the matching GameItem by id in the virtual goods config and fills the cell. The
 * pool only grows, and cells past the current trophy count stay hidden.
 */
using UnityEngine;
using LanvaTia.GameKit.VirtualGoods;
using System.Collections.Generic;
using System.Linq;

public class TrophyCollectionDialog : BaseDialog
{
    public const string TROPHY_TYPE = "CollectionTrophy";
    public const string BUNDLE = "gameitem";
    public const string CONTEXT = "Collections_Context";

    [Zenject.Inject]
    protected Zenject.DiContainer _diContainer;

    [Zenject.Inject]
    protected LanvaTia.App.Core.Data.GameData _gameData;

    [Zenject.Inject]
    protected PurchaseManager _purchase;

    [Zenject.Inject]
    protected LanvaTia.GameKit.Store.StoreManager _storeManager;

    [Zenject.Inject]
    protected LanvaTia.GameKit.RewardSystem.RewardManager _rewardManager;

    [Zenject.Inject]
    protected LanvaTia.GameKit.InventoryManagement.PlayerStorage _playerStorage;

    [Zenject.Inject]
    protected Hearts.UI.GenericDialog.DialogManager _dialog;

    [Zenject.Inject]
    protected LanvaTia.App.Localization.LocalizationManager _localization;

    [Zenject.Inject]
    protected AdvertisementManager _advertisement;

    [Zenject.Inject]
    protected LanvaTia.App.Core.AssetManagement.AssetManager _assetManager;

    [Zenject.Inject]
    protected LanvaTia.GameKit.Collection.CollectionManager _collectionManager;

    public UnityEngine.UI.GridLayoutGroup grid;

    public GameObject prefabTrophy;

    protected List<TrophyItemHandler> listItems = new List<TrophyItemHandler>();

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);

        var virtualGoodsConfig = _gameData.GetGlobalData<VirtualGoodsConfig>();

        foreach (var item in listItems)
        {
            item.gameObject.SetActive(false);
        }

        // With 3 pooled cells and 5 trophies, 3 cells are reused and 2 created. A later call with
        // 2 trophies shows 2 cells and leaves 3 hidden.
        var listTrophies = _playerStorage.GetItemWithType(TROPHY_TYPE);
        for (int i = 0; i < listTrophies.Length; i++)
        {
            TrophyItemHandler trophyItem = null;

            if (listItems.Count > i)
            {
                trophyItem = listItems[i];
            }
            else
            {
                var newTrophyItem = GameObject.Instantiate<GameObject>(prefabTrophy);
                // SetParent keeps the world position by default, so scale and local position are
                // reset afterward to fit the grid.
                newTrophyItem.transform.SetParent(grid.transform);
                newTrophyItem.transform.localScale = Vector3.one;
                newTrophyItem.transform.localPosition = Vector3.zero;
                trophyItem = newTrophyItem.GetComponent<TrophyItemHandler>();

                listItems.Add(trophyItem);

                // Injection runs before Setup below, which needs the handler's injected asset
                // manager.
                _diContainer.InjectGameObject(newTrophyItem);
            }

            // Takes the first config entry whose ItemId matches the stored trophy.
            LanvaTia.GameKit.VirtualGoods.GameItem gameItem = virtualGoodsConfig.virtualGoods.FirstOrDefault(x => x.ItemId == listTrophies[i].ItemId);

            trophyItem.gameObject.SetActive(true);

            trophyItem.Setup(gameItem);
        }
    }

    public override void OnHide(params object[] args)
    {
        base.OnHide(args);
    }
}
