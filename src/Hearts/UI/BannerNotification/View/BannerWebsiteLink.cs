/*
 * Website-link banner that only forwards Initialize and OnClick to BannerView and adds no
 * behaviour of its own.
 */
using UnityEngine;
using Zenject;

namespace Hearts.UI.BannerNotification.View
{
    using GenericDialog;

    public class BannerWebsiteLink : BannerView
    {
        public override void Initialize(Data.Banner banner)
        {
            base.Initialize(banner);
        }

        public override void OnClick()
        {
            base.OnClick();
        }
    }
}
