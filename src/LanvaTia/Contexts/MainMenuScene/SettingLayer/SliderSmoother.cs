/*
 * Hides the slider's fill object whenever the value is exactly zero and shows it otherwise, so an
 * empty slider draws no fill.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Contexts.MainMenuScene.SettingLayer
{
    [RequireComponent(typeof(Slider))]
    public class SliderSmoother : MonoBehaviour
    {
        [SerializeField]
        private GameObject _fillImage;
        
        private Slider _slider;
        
        private void Start()
        {
            _slider = GetComponent<Slider>();
            _slider.onValueChanged.AddListener((float value) =>
            {
                if (value == 0)
                {
                    _fillImage.SetActive(false);
                }
                else
                {
                    _fillImage.SetActive(true);
                }
               
            });

            // Checks the starting value as well, because the listener only fires on later changes.
            // A nonzero start leaves _fillImage as it was set in the scene.
            if (_slider.value == 0)
            {
                _fillImage.SetActive(false);
            }
        }
    }
}
