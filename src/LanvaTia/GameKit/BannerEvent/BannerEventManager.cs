/*
 * Relays a game-mode request from a banner to whatever subscribes to OnPlayGameBanner, passing the
 * mode id as an object.
 */
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using LanvaTia.ThirdParty.Flurry;
using LanvaTia.GameKit.RewardSystem;

namespace LanvaTia.GameKit.BannerEvent
{
    public class BannerEventManager : AbstractGameSystem
    {
        public delegate void EventPlayGameBanner(object obj);

        public event EventPlayGameBanner OnPlayGameBanner;

        public void PlayGameBanner(string typeGameMode)
        {
            // Null-conditional invoke: with no subscribers the request is dropped without error.
            OnPlayGameBanner?.Invoke(typeGameMode);

        }
    }
}
