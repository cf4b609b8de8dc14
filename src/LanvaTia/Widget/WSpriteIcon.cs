using UnityEngine.UI;
using UnityEngine;

namespace LanvaTia.Widget
{
    /// <summary>
    /// Basic container for displaying a sprite
    /// </summary>
    public class WSpriteIcon : UIWidget
    {
        private Image m_Image;

        /// <summary>
        /// Pass in a sprite to be displayed on the widget
        /// </summary>
        /// <param name="aSprite">Sprite to be displayed</param>
        public void SetSprite(Sprite aSprite)
        {
            m_Image.sprite = aSprite;
        }

        internal override void OnWidgetAwake()
        {
            // The Image must be on the same object; SetSprite before Awake would fail.
            m_Image = GetComponent<Image>();
        }

        internal override void OnWidgetStart()
        {
        }

        internal override void UpdateWidget()
        {
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
        }
    }
}
