/*
 * Installs the main menu scene's bindings. The serialized screen delegate is registered as the
 * AbstractContextDelegate instance for this Zenject container.
 */
using Hearts.UI.GenericDialog;
using LanvaTia.Contexts;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using Zenject;
using UnityEngine;
using LanvaTia.App.Localization;
using LanvaTia.App.InAppPurchaser;
using LanvaTia.App.InAppPurchaser.Interface;
using LanvaTia.App.InAppPurchaser.Data;
using LanvaTia.App.Core.AssetManagement;
using Adventures.Cutscene;
using LanvaTia.GameKit.Store;
using LanvaTia.GameKit.Lod;
using LanvaTia.GameKit.Match;

namespace LanvaTia.Contexts.MainMenuScene
{
    public class ContextInstaller : MonoInstaller
    {
        [SerializeField]
        private MainMenuSceneScreenDelegate _screenDelegate;

        /// <summary>
        /// A value set here takes effect only if it is set before InstallBindings reads the field.
        /// </summary>
        public MainMenuSceneScreenDelegate ScreenDelegate
        {
            get { return _screenDelegate; }
            set { _screenDelegate = value; }
        }

        public override void InstallBindings()
        {
            Container.Bind<LanvaTia.App.Core.AbstractContextDelegate>().FromInstance(_screenDelegate);
        }
    }
}
