/*
 * Text label widget with an Image background on the same GameObject, which UpdateWidgetSkin
 * recolours and re-sprites from the skin. Text can be set directly, or through a localization
 * component on a child that is looked up on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Localization;

namespace LanvaTia.Widget
{
	public class WLabel : UIWidget
	{
        [SerializeField]
        private Text m_TextLabel;

        /// <summary>
        /// Not serialized; looked up among the children when first needed.
        /// </summary>
        private LocalizedTextReplace m_LocalizedTextReplace;

        private Image m_Image;

        public void SetTextLabel(string aLabel)
        {
            m_TextLabel.text = aLabel;
        }

        public void SetTextAnchor(TextAnchor aTextAnchor)
        {
            m_TextLabel.alignment = aTextAnchor;
        }

        public void SetTextFromTranslationKey(int aTranslationKey)
        {
            if (m_LocalizedTextReplace == null)
            {
                // The search includes inactive children, and the result is cached so later calls
                // skip the lookup.
                m_LocalizedTextReplace = GetComponentInChildren<LocalizedTextReplace>(true);
            }
            m_LocalizedTextReplace.SetTranslationKey(aTranslationKey);
        }

        internal override void OnWidgetAwake()
        {
            // UpdateWidgetSkin writes to this Image, so it must be present on the same GameObject.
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
            m_Image.color = aWidgetSkin.widgetColors.colorWidgetBackground;
            m_Image.sprite = aWidgetSkin.labelBackground;
        }
	}
}
