/*
 * Banner whose click is reported as an analytics event carrying a hook name. Initialize reads the
 * sprite name and the upsight_hook value from the banner data and loads the sprite. OnClick tracks
 * a BannerClick event with type Upsight and that hook.
 */
using UnityEngine;
using Zenject;
using LanvaTia.App.Core.Event;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;
    using Data;

    public class BannerUpsight : BannerView
    {
        [Inject] private DialogManager _dialogMgr;
        [Inject] private LanvaTia.App.Localization.LocalizationManager _localizeMgr;
        [Inject] private GameEventManager _eventManager;

        private string _assetName;

        private string _upsightHook;

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            if (banner.Information.ContainsKey("spriteName"))
            {
                _assetName = banner.Information["spriteName"];
            }

            if (banner.Information.ContainsKey("upsight_hook"))
            {
                _upsightHook = banner.Information["upsight_hook"];
            }

            if (!string.IsNullOrEmpty(_assetName) && !string.IsNullOrEmpty(_assetBundleName))
                LoadSpriteImage(_spriteImage, _assetName);
        }

        public override void OnClick()
        {
            base.OnClick();

            // upsightHook is null when the banner data had no upsight_hook key.
            _eventManager.Track(EventName.BannerClick, new BannerClickEvent
            {
                type = BannerType.Upsight,
                upsightHook = _upsightHook
            });
        }
    }
}
