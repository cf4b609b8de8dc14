/*
 * Re-raises the value of the Slider on this GameObject as OnSliderChanged and applies the skin's
 * background and nub sprites. SliderChanged is not subscribed to the Slider here, so it runs only
 * where something calls it. It also needs OnWidgetAwake to have cached the Slider first.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace LanvaTia.Widget
{
    public class WSlider : UIWidget
    {
        [SerializeField]
        private Image m_ImageBackground;

        private Slider m_Slider;

        [SerializeField]
        private Image m_ImageNumb;

        /// <summary>
        /// When SliderChanged() has changed the value
        /// </summary>
        public event ActionOnSliderChanged OnSliderChanged;

        public void SliderChanged()
        {
            if (OnSliderChanged != null)
            {
                OnSliderChanged(this, m_Slider.value);
            }
        }

        internal override void OnWidgetAwake()
        {
            m_Slider = GetComponent<Slider>();
        }

        internal override void OnWidgetStart()
        {
        }

        internal override void UpdateWidget()
        {
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            m_ImageBackground.sprite = aWidgetSkin.sliderBackground;
            m_ImageNumb.sprite = aWidgetSkin.sliderNub;
        }

        public delegate void ActionOnSliderChanged(WSlider src, float amount);
    }
}
