/*
 * Banner that opens the UserVoice feedback screen. Initialize loads the sprite named in the banner
 * data; each click initializes the UserVoice singleton and then shows it.
 */
using Zenject;
using DG.Tweening;
using LanvaTia.App.Core.Data;
using LanvaTia.ThirdParty.UserVoice;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;

    public class BannerUserVoice : BannerView
    {
        [Inject] private GameData _gameData;
        [Inject] private DialogManager _dialogMgr;

        private string _assetName;

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            if (banner.Information.ContainsKey("spriteName"))
            {
                _assetName = banner.Information["spriteName"];
            }

            if (!string.IsNullOrEmpty(_assetName) && !string.IsNullOrEmpty(_assetBundleName))
                LoadSpriteImage(_spriteImage, _assetName);
        }

        public override void OnClick()
        {
            base.OnClick();

            // Initialize runs on every click, always before ShowUserVoice.
            UserVoice.Instance.Initialize();
            UserVoice.Instance.ShowUserVoice();
        }
    }
}
