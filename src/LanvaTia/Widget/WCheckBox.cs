/*
 * Wraps the Toggle on the same GameObject and reports its value changes as OnCheckBoxChanged, with
 * this widget as the source. OnWidgetAwake must run before any other call, because it fetches the
 * Toggle and hooks its onValueChanged event. The label can be set directly or through a
 * localization key.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Localization;

namespace LanvaTia.Widget
{
    [RequireComponent(typeof(Toggle))]
	public class WCheckBox : UIWidget
	{
        public delegate void ActionCheckBoxChanged(WCheckBox src, bool selected);

        public event ActionCheckBoxChanged OnCheckBoxChanged;

        private Toggle m_Toggle;

        [SerializeField]
        private Text m_Text;

        [SerializeField]
        private Image m_CheckMarkBackground;

        [SerializeField]
        private Image m_CheckMarkImage;

        [SerializeField]
        private LocalizedTextReplace m_LocalizedTextReplace;

        public void SetTextLabel(string aLabel)
        {
            m_Text.text = aLabel;
        }

        public void SetTextAnchor(TextAnchor aTextAnchor)
        {
            m_Text.alignment = aTextAnchor;
        }

        public void SetTextFromTranslationKey(int aTranslationKey)
        {
            m_LocalizedTextReplace.SetTranslationKey(aTranslationKey);
        }

        /// <summary>
        /// Setting isOn makes the Toggle raise onValueChanged when the value changes. The direct
        /// call that follows means subscribers are notified even when the value is unchanged.
        /// </summary>
        public void SetSelected(bool aBoolean)
        {
            m_Toggle.isOn = aBoolean;
            OnValueChanged(aBoolean);
        }

        public bool GetSelected()
        {
            return m_Toggle.isOn;
        }

        /// <summary>
        /// Listener on Toggle.onValueChanged, and also called directly from SetSelected.
        /// </summary>
        internal void OnValueChanged(bool aBoolean)
        {
            if(OnCheckBoxChanged != null)
            {
                OnCheckBoxChanged(this, aBoolean);
            }
        }

        /// <summary>
        /// m_Toggle is only available after this runs. SetSelected and GetSelected depend on it.
        /// </summary>
        internal override void OnWidgetAwake()
        {
            m_Toggle = GetComponent<Toggle>();
            m_Toggle.onValueChanged.AddListener(OnValueChanged);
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
