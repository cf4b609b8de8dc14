/*
 * Banner that either opens an external URL or asks BannerEventManager to start a game mode.
 * Initialize reads the sprite name, URL and game mode id from the banner's information map and
 * loads the sprite. OnClick prefers the URL when both are set, and does nothing beyond the base
 * click when neither is set.
 */
using UnityEngine;
using Zenject;
using DG.Tweening;
using LanvaTia.GameKit.Match;
using LanvaTia.GameKit.InventoryManagement;
using LanvaTia.GameKit.RewardSystem;
using LanvaTia.GameKit.Store;
using LanvaTia.App.Core.Event;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;
    using UniStore;
    using LanvaTia.GameKit.BannerEvent;

    public class BannerGameMode : BannerView
    {
        [Inject] private DialogManager _dialogMgr;
        [Inject] private BannerEventManager _bannerEventManager;

        private string _assetName;
        private string _storeUrl;
        private string _typeGameMode;

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            if (banner.Information.ContainsKey("spriteName"))
            {
                _assetName = banner.Information["spriteName"];
            }

            if (banner.Information.ContainsKey("url"))
            {
                _storeUrl = banner.Information["url"];
            }

            if (banner.Information.ContainsKey("gameModeId"))
            {
                _typeGameMode = banner.Information["gameModeId"];
            }

            if (!string.IsNullOrEmpty(_assetName) && !string.IsNullOrEmpty(_assetBundleName))
                LoadSpriteImage(_spriteImage, _assetName);

        }

        public override void OnClick()
        {
            base.OnClick();

            if (!string.IsNullOrEmpty(_storeUrl))
            {
                Application.OpenURL(_storeUrl);
            }
            else if (!string.IsNullOrEmpty(_typeGameMode))
            {
                // Raises OnPlayGameBanner with the mode id; without a subscriber the request has
                // no effect.
                _bannerEventManager.PlayGameBanner(_typeGameMode);
            }
        }
    }
}
