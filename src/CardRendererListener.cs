/*
 * Keeps a themed card prefab showing one card. Setup stores the card and rebuilds through
 * ChangeTheme. ChangeTheme first lets CardThemeObject replace the spawned instance, then fetches
 * that instance's CardRenderer and reapplies the card, enabled state and highlight. The instance
 * is recreated on every theme change, so the two flags are cached here to survive a swap.
 */
using UnityEngine.UI;
using DG.Tweening;
using LanvaTia.TrickBasedCardGame;
using Zenject;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Data;
using static LanvaTia.App.Core.Context;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.Contexts.MainMenuScene;
using LanvaTia.Console;
using Hearts.UI.GenericDialog;

public class CardRendererListener : CardThemeObject
{
    public Card card;
    CardRenderer _renderer;
    public bool _hightLight;
    public bool _enable = true;

    public CardRenderer Renderer { get { return _renderer; }  }


    public void Setup(Card _card)
    {
        card = _card;
        ChangeTheme();
    }

    /// <summary>
    /// SetEnable and SetHightLight need ChangeTheme to have run at least once, because _renderer is
    /// only assigned there.
    /// </summary>
    public void SetEnable(bool enable)
    {
        _enable = enable;
        _renderer.Enable(enable);
    }
    public void SetHightLight(bool enable)
    {
        _hightLight = enable;
        _renderer.HightLight(_hightLight);
    }

    public override void ChangeTheme()
    {
        base.ChangeTheme();

        _renderer = Ins.GetComponent<CardRenderer>();

        _renderer.Setup(card);
        _renderer.Enable(_enable);
        _renderer.HightLight(_hightLight);
    }
}
