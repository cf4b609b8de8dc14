/*
 * Wraps a serialized UI Text so callers can set its string and its alignment. The lifecycle and
 * skin hooks are empty, so a skin change leaves this text as it is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
    public class WTextArea : UIWidget
    {
        [SerializeField]
        private Text m_TextArea;

        public void SetTextArea(string aLabel)
        {
            m_TextArea.text = aLabel;
        }

        public void SetTextAnchor(TextAnchor aTextAnchor) 
        {
            m_TextArea.alignment = aTextAnchor;
        }

        internal override void OnWidgetAwake() 
        {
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
