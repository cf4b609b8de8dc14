/*
 * A settings asset that registers its two configuration objects with the dependency container, so
 * other code can receive them by injection instead of looking them up.
 */
using UnityEngine;
using LanvaTia.App.AssetManagement;
using Zenject;

namespace LanvaTia.App.Core.Config
{
    [CreateAssetMenu(fileName = "GameSettings", menuName = "Configuration/GameSettings")]
    public class GameSettings : ScriptableObjectInstaller<GameSettings>
    {
        public AppConfig appConfig;
        public AssetConfig assetConfig;

        public override void InstallBindings()
        {
            Container.BindInstance(appConfig);
            Container.BindInstance(assetConfig);
        }
    }
}
