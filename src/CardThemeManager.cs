/*
 * Owns the active card theme and the player's theme ownership. The catalog is the set of virtual
 * goods whose item type is CardTheme, ownership comes from purchase checks in player storage, and
 * the chosen id is persisted in ProfileCardTheme. A successful load swaps themeAsset and tracks
 * event 1668810757, which CardThemeListener and CardThemeSelection handle. Start installs the
 * default theme and defers the saved one until _hiveManager raises onInitializationComplete.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.CardEngine;
using TMPro;
using UnityEngine.UI;
using System;
using System.Text;
using LanvaTia.App.Core.Event;
using Zenject;
using LanvaTia.App.Core.Data;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Core.AssetManagement;
using System.Linq;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.App.Core;
using LanvaTia.Console;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;

public class CardThemeManager : AbstractGameSystem
{
    public const string ASSET = "cardtheme";

    [Inject] GameItemDatabase _itemDatabase;
    [Inject] AssetManager _asset;
    [Inject] GameEventManager _gameEvent;
    [Inject] GameData _gameData;
    [Inject] PlayerStorage _playerStorage;
    [Inject] HiveManager _hiveManager;

    public CardThemeAsset themeDefault;
    public CardThemeAsset themeAsset;

    public string testTheme;

    public ProfileCardTheme ProfileCardTheme
    {
        get
        {
            return _gameData.GetProfileData<ProfileCardTheme>();
        }
    }

    public List<GameItem> CardThemes
    {
        get
        {
            VirtualGoodsConfig config = _gameData.GetGlobalData<VirtualGoodsConfig>();
            return config.virtualGoods.Where(g => g.ItemType.TypeName == "CardTheme").ToList();
        }
    }

    public List<GameItem> ThemesUnlocked
    {
        get
        {
            // Each read re-queries the catalog and runs CheckPurchaseItem for every item.
            return CardThemes.Where(theme => _playerStorage.CheckPurchaseItem(theme.ItemId)).ToList();
        }
    }

    public List<GameItem> ThemesLocked
    {
        get
        {
            return CardThemes.Where(theme => !_playerStorage.CheckPurchaseItem(theme.ItemId)).ToList();
        }
    }

    public string Info
    {
        get
        {
            StringBuilder builder = new StringBuilder();
            foreach (GameItem theme in CardThemes)
            {
                bool unlocked = ThemesUnlocked.Contains(theme);
                bool active = CurrentTheme == theme.ItemId;
                builder.AppendLine($"  ThemeID :{theme.ItemId} | UnLocked: {unlocked} | Active: {active}");
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// Gives listeners a usable theme before LoadTheme runs, once the boot has loaded the theme
    /// bundle.
    /// </summary>
    void Start()
    {
        themeAsset = themeDefault;
        _hiveManager.onInitializationComplete += LoadTheme;
    }

    public void LoadTheme()
    {
       string currentTheme = ProfileCardTheme.activeTheme;

        if (string.IsNullOrEmpty(currentTheme))
        {
            // With no saved choice, the first unlocked theme wins; failing that, the default
            // asset's name is used as an id. For example, with no themes owned it saves
            // themeDefault.name, which LoadTheme(string) resolves only if some virtual good has
            // that ItemId.
            currentTheme = ThemesUnlocked.Count > 0 ? ThemesUnlocked[0].ItemId : themeDefault.name;
            SaveActiveTheme(currentTheme);
        }

        if (!string.IsNullOrEmpty(currentTheme))
        {
            CardThemeAsset theme = LoadTheme(currentTheme);

            // On a failed load themeAsset keeps the default set in Start, and no event is raised.
            if (theme != null)
            {
                themeAsset = theme;
                _gameEvent.Track(1668810757, null);
            }
        }
    }

    public bool ActiveTheme(string themeId) 
    {
        CardThemeAsset theme = LoadTheme(themeId);

        if (theme != null)
        {
            // The id is saved only after the bundle loads, so an unknown or unloadable id leaves
            // both the profile and the theme unchanged and returns false.
            SaveActiveTheme(themeId);
            themeAsset = theme;
            _gameEvent.Track(1668810757, null);
            return true;
        }

        return false;
    }

    public CardThemeAsset LoadTheme(string themeId)
    {
        CardThemeAsset theme = null;

        VirtualGoodsConfig config = _gameData.GetGlobalData<VirtualGoodsConfig>();
        GameItem gameItem = config.virtualGoods.Find(g => g.ItemId == themeId);

        // Ids not in the virtual goods config return null without calling the asset manager.
        if (gameItem == null)
        {
            return theme;
        }

        // The bundle entry in the item's meta info names the asset to load from the cardtheme
        // group.
        string assetId = gameItem.Meta.additionInfo["bundle"];
        theme = _asset.LoadAsset<CardThemeAsset>(ASSET, assetId, true);


        return theme;
    }

    public void SaveActiveTheme(string themeId)
    {
        ProfileCardTheme.activeTheme = themeId;
        _gameData.SaveProfileData();
    }

    public string CurrentTheme 
    { 
        get 
        {
            return _gameData.GetProfileData<ProfileCardTheme>().activeTheme;
        } 
    }

    public bool UnlockTheme(string themeId, string source)
    {
        // Searching only locked themes makes unlocking an owned or unknown id a no-op that returns
        // false.
        GameItem gameItem = ThemesLocked.Find(theme => theme.ItemId == themeId);
        if (gameItem != null)
        {
            _playerStorage.AddItem(themeId, 1, source);
            return true;
        }

        return false;
    }

    public bool LockTheme(string themeId)
    {
        // Only owned themes can be removed. The active theme id is not touched here, so locking
        // the current theme leaves it active.
        GameItem gameItem = ThemesUnlocked.Find(theme => theme.ItemId == themeId);
        if (gameItem != null)
        {
            _playerStorage.RemoveItem(themeId);
            return true;
        }

        return false;
    }

    [ContextMenu("Test")]
    public void TestChangeCardTheme()
    {
        ActiveTheme(testTheme);
    }
}
