using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Core.AssetManagement;
using LanvaTia.App.Core.Event;
using Zenject;

namespace Hearts.UI.BannerNotification.View
{
    /// <summary>
    /// Base of the main-menu banners: keeps its config entry and loads its sprites from its asset
    /// bundle. OnClick is the banner button's target. The object carries a CanvasGroup, which the
    /// banners fade to hide.
    /// </summary>
    public abstract class BannerView : MonoBehaviour
    {
        [Inject] protected GameEventManager _gameEvent;
        [Inject] protected AssetManager _assetManager;

        [SerializeField] protected string _assetBundleName;
        [SerializeField] protected Image _spriteImage;

        public Data.Banner banner { get; protected set; }

        public virtual void Initialize(Data.Banner banner)
        {
            this.banner = banner;
        }

        public virtual void OnClick()
        {
        }

        protected void LoadSpriteImage(Image image, string spriteName)
        {
            image.sprite = _assetManager.LoadAsset<Sprite>(_assetBundleName, spriteName, false);
        }
    }
}
