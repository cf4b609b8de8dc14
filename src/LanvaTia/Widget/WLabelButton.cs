/*
 * A WAbstractButton subclass with a text label whose text and alignment can be set directly, or
 * whose text can be set through a localization key.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Localization;

namespace LanvaTia.Widget
{
    public class WLabelButton : WAbstractButton
    {
        [SerializeField]
        private Text m_TextLabel;

        [SerializeField]
        private LocalizedTextReplace m_LocalizedTextReplace;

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
            m_LocalizedTextReplace.SetTranslationKey(aTranslationKey);
        }
    }
}
