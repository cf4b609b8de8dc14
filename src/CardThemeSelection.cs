/*
 * Drives the theme picker UI. Start clones a hidden toggle prefab once per catalog theme, owned
 * themes first, and names each clone by theme id. OnChange then marks the active theme's toggle
 * and makes only owned themes interactable. The change button cycles through owned themes via
 * CardThemeManager.ActiveTheme. The resulting theme-change event comes back through HandleEvent,
 * which pulses the button and refreshes the toggles.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Config;
using LanvaTia.TrickBasedCardGame;
using Zenject;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using LanvaTia.App.Core;
using static LanvaTia.App.Core.Context;
using LanvaTia.App.Localization;
using LanvaTia.Contexts.MainMenuScene;
using LanvaTia.Contexts.MainMenuScene.SettingLayer;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;
using System;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.GameKit.VirtualGoods;
using LanvaTia.App.Core.AssetManagement;
using System.Linq;
using LanvaTia.GameKit.InventoryManagement;
using DG.Tweening;


public class CardThemeSelection : MonoBehaviour, IGameEventHandler
{
    [Inject] CardThemeManager _cardThemeMgr;
    [Inject] GameData _gameData;
    [Inject] PlayerStorage _playerStorage;

    [SerializeField] Toggle         _prefabTgCardTheme; 
    [SerializeField] Button         _btnChangeTheme; 

    [Inject] GameEventManager _gameEvent;

    /// <summary>
    /// Toggles are found again by GameObject name, so theme ids must be unique.
    /// </summary>
    List<Toggle> _tgThemes = new List<Toggle>();

    List<GameItem> CardThemes
    {
        get
        {
            return _cardThemeMgr.CardThemes;
        }
    }
    string CurrentTheme
    {
        get
        {
            return _cardThemeMgr.CurrentTheme;
        }
    }
    void Start()
    {
        _gameEvent.AddListener(this);

        List<GameItem> unlocked = _cardThemeMgr.ThemesUnlocked;

        // OrderBy is stable, so owned themes keep their catalog order ahead of locked ones; for
        // example, catalog A, B, C with only C owned gives C, A, B.
        IOrderedEnumerable<GameItem> cardThemes = CardThemes.OrderBy(theme => unlocked.Contains(theme) ? 0 : 1);
            
        foreach (var cardTheme in cardThemes)
        {
            // clone at the end of list toggles
            Toggle tgTheme = Instantiate(_prefabTgCardTheme, _prefabTgCardTheme.transform.parent);
           
            tgTheme.gameObject.SetActive(true);
            tgTheme.name = cardTheme.ItemId;
            _tgThemes.Add(tgTheme);
        }

        OnChange();
    }

    void OnDestroy()
    {
        _gameEvent.RemoveListener(this);
    }

    void OnChange()
    {
        List<GameItem> cardThemes = CardThemes;
        foreach (GameItem cardTheme in cardThemes)
        {
            string themeId = cardTheme.ItemId;
            Toggle tgTheme = _tgThemes.Find(tg => tg.name == themeId);
            tgTheme.isOn = CurrentTheme == themeId;

            // Locked themes stay visible but cannot be tapped.
            bool canValidate = _playerStorage.CheckPurchaseItem(themeId);
            tgTheme.interactable = canValidate;
        }
    }

    public void OnTapChangeTheme()
    {
        List<GameItem> unlocked = _cardThemeMgr.ThemesUnlocked;

        // With one or no owned theme there is nothing to cycle to, so the button shakes instead.
        if (unlocked.Count <= 1)
        {
            DOTween.Sequence()
                .Append(_btnChangeTheme.transform
                .DOShakeRotation(1, Vector3.forward * 20, 20))
                .Append(_btnChangeTheme.transform.DORotate(Vector3.one, 0.05f));
        }
        else
        {
            string oldValue = _cardThemeMgr.CurrentTheme;  
            int index = unlocked.FindIndex(theme => theme.ItemId == CurrentTheme);
            // The modulo wraps back to the first owned theme; for example, with three owned and
            // the current one at index 2, the next index is 0. If the current id is not owned,
            // FindIndex gives -1 and the next index is 0.
            int idNext = (index + 1) % unlocked.Count;
            string themeId = unlocked[idNext].ItemId;
            
            _cardThemeMgr.ActiveTheme(themeId);
            // newValue is read back from the profile rather than taken from themeId, so a failed
            // load reports the unchanged theme.
            string newValue = _cardThemeMgr.CurrentTheme;

            GameSettingData settingData = _gameData.GetGlobalData<GameSettingData>();
            _gameEvent.Track(1490476006, new Dictionary<string, string>
            {
                {"oldValue", oldValue},
                {"newValue", newValue}
            });
        }
    }
    public void HandleEvent(int eventId, object data)
    {
        if (eventId == 1668810757)
        {
            DOTween.Sequence()
                .Append(_btnChangeTheme.transform.DOScale(1.1f, 0.1f)
                .SetEase(Ease.InElastic))
                .Append(_btnChangeTheme.transform.DOScale(1, 0.1f)
                .SetEase(Ease.InQuad));

            OnChange();
        }
    }
}
