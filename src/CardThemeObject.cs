/*
 * Spawns the theme's prefab for key as a child, replacing any earlier instance, and injects
 * dependencies into the new hierarchy.
 */
using UnityEngine;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Config;
using LanvaTia.TrickBasedCardGame;
using Zenject;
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
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;

public class CardThemeObject : CardThemeListener {
	[Inject] DiContainer _container;
    public ObjectKeys key;
    public Transform  Ins;

    public override void ChangeTheme()
    {
        if (Ins != null)
            Destroy(Ins.gameObject);

        Ins = Instantiate<Transform>(Theme.ObjectBy(key), transform);
        // Injection runs right after Instantiate, before the children's Start, because
        // CardThemeListener uses its injected fields in Start.
        _container.InjectGameObject(Ins.gameObject);
    }
}
