/*
 * Banner that opens the native share sheet with a message built from the banner data. Initialize
 * reads the sprite name and the content, replacing the content with a localized string when a
 * localize group is given. On Android or iOS it then fills the content's placeholder with that
 * platform's store URL and loads the sprite.
 */
using Zenject;
using UnityEngine;
using DG.Tweening;
using LanvaTia.App.Localization;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;

    public class BannerNativeShare : BannerView
    {
        [Inject] private DialogManager _dialogMgr;
        [Inject] private LocalizationManager _localizeMgr;

        private string _assetName;
        private string _content = string.Empty;
        private string _storeUrl = string.Empty;
        private string _imagePath = string.Empty;
        private string _title = string.Empty;

        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);

            if (banner.Information.ContainsKey("spriteName"))
            {
                _assetName = banner.Information["spriteName"];
            }

            if (banner.Information.ContainsKey("content"))
            {
                _content = banner.Information["content"];

                if (banner.Information.ContainsKey("localizeGroup"))
                {
                    var localizeId = banner.Information["localizeGroup"];
                    // The raw content is passed along with the group id, and whatever GetString
                    // returns replaces it.
                    _content = _localizeMgr.GetString(localizeId, _content);
                }
            }

            if (Application.platform == RuntimePlatform.Android)
            {
                if (banner.Information.ContainsKey("androidUrl"))
                {
                    _storeUrl = banner.Information["androidUrl"];
                }

                // string.Format puts the URL into placeholders such as {0}, so "Play with me {0}"
                // becomes that text followed by the URL, or an empty URL when no androidUrl key
                // exists; content with unbalanced braces throws FormatException here.
                _content = string.Format(_content, _storeUrl);
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (banner.Information.ContainsKey("iosUrl"))
                {
                    _storeUrl = banner.Information["iosUrl"];
                }

                _content = string.Format(_content, _storeUrl);
            }

            if (!string.IsNullOrEmpty(_assetName) && !string.IsNullOrEmpty(_assetBundleName))
                LoadSpriteImage(_spriteImage, _assetName);
        }

        public override void OnClick()
        {
            base.OnClick();
            // Shares the text prepared in Initialize with empty strings for the other arguments;
            // on platforms other than Android and iOS the text keeps its raw placeholder.
            NativeShareUtil.Share(_content, string.Empty, string.Empty, _title);
        }
    }
}
