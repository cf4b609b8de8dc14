/*
 * Banner view that adds no behaviour: Initialize and OnClick only forward to BannerView, so it
 * acts exactly like the base banner.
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

    public class BannerGameModeRedirect : BannerView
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
