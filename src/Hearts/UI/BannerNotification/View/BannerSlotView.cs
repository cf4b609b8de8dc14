using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LanvaTia.App.Core.Data;
using Zenject;

namespace Hearts.UI.BannerNotification.View
{
    /// <summary>
    /// Places the banners of one BannerNotificationConfig slot on the main menu: for each banner, a
    /// copy of the view made for its type under this object, initialized with the banner.
    /// </summary>
    public class BannerSlotView : MonoBehaviour
    {
        [Serializable]
        public class BannerPrefab
        {
            public Data.BannerType type;
            public BannerView view;
        }

        [Inject] private GameData _gameData;
        [Inject] private DiContainer _container;

        public string slotId;
        public List<BannerPrefab> prefabs = new List<BannerPrefab>();

        void Start()
        {
            var slot = _gameData.GetGlobalData<BannerNotificationConfig>().Slots.FirstOrDefault(s => s.SlotId == slotId);
            if (slot == null)
                return;

            foreach (var banner in slot.Banners)
            {
                var prefab = prefabs.FirstOrDefault(p => p.type == banner.Type);
                if (prefab == null)
                {
                    Debug.LogError("No banner view for " + banner.Type + ": " + banner.BannerId);
                    continue;
                }
                var view = Instantiate(prefab.view, transform);
                _container.InjectGameObject(view.gameObject);
                view.Initialize(banner);
            }
        }
    }
}
