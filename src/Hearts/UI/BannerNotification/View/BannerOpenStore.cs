/*
 * Banner that opens the store dialog on a tab named in its banner data. Initialize reads the
 * sprite name and the tab name and loads the sprite. OnClick shows the store only when a tab name
 * was given, so a banner without one does nothing beyond the base click.
 */
using UnityEngine;
using Zenject;
using LanvaTia.App.Core.Data;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;

    public class BannerOpenStore : BannerView
    {
        [Inject] private GameData _gameData;
        [Inject] private DialogManager _dialogMgr;

        private string _assetName;
        private string _tabStoreOpen;

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            if (banner.Information.ContainsKey("spriteName"))
            {
                _assetName = banner.Information["spriteName"];
            }

            if (banner.Information.ContainsKey("tabName"))
            {
                _tabStoreOpen = banner.Information["tabName"];
            }

            if (!string.IsNullOrEmpty(_assetName) && !string.IsNullOrEmpty(_assetBundleName))
                LoadSpriteImage(_spriteImage, _assetName);
        }

        public override void OnClick()
        {
            base.OnClick();

            if (!string.IsNullOrEmpty(_tabStoreOpen))
            {
                _dialogMgr.Show(Dialogs.Store, _tabStoreOpen);
            }
        }
    }
}
