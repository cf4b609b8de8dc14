using UnityEngine;
using LanvaTia.CardEngine;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Config;
using LanvaTia.TrickBasedCardGame;
using Zenject;
using LanvaTia.GameKit.LightConnect;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using LanvaTia.App.Core;
using static LanvaTia.App.Core.Context;
using LanvaTia.App.Core.Scene;
using LanvaTia.App.Localization;
using LanvaTia.App.SceneFlow;
using LanvaTia.Contexts.MainMenuScene;
using LanvaTia.Contexts.MainMenuScene.SettingLayer;
using LanvaTia.Contexts.TrickCardGameConfigStage.Config;
using LanvaTia.Contexts.TrickCardGameConfigStage.Data;
using LanvaTia.Contexts.TrickCardGameConfigStage.Message;
using LanvaTia.Contexts.TrickCardGameConfigStage.Scene;
using LanvaTia.Contexts.TrickCardGameConfigStage.Util;
using LanvaTia.App.Core.Message;
using LanvaTia.CardEngine;
using LanvaTia.App.UI;
using LanvaTia.App.InContext;
using LanvaTia.App.Core.Event;
using LanvaTia.TrickBasedCardGame;
using LanvaTia.UI.Common;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Player;
using LanvaTia.SceneAssets;
using Assets.Scripts.TrickBasedCardGame.ScoreForPower.SceneFSM;
using LanvaTia.App.Core.Event;

/// <summary>
/// Holds one instance of the theme's prefab for the key as a child, and replaces it on each theme
/// change.
/// </summary>
public class CardThemeObject : CardThemeListener {
	[Inject] DiContainer _container;
    public ObjectKeys key;
    public Transform  Ins;

    public override void ChangeTheme()
    {
        // The old instance is destroyed before the new one is created so that only one copy
        // remains.
        if (Ins != null)
            Destroy(Ins.gameObject);

        Ins = Instantiate<Transform>(Theme.ObjectBy(key), transform);
        // The clone is created outside Zenject, so its injected fields are filled here.
        _container.InjectGameObject(Ins.gameObject);
    }
}
