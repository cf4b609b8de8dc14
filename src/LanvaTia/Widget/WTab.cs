/*
 * A tab button that forwards presses to the WTabPanel set through SetTabPanel, and takes the
 * skin's default button background when it has an Image. PressTabButton needs SetTabPanel to have
 * been called first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
    public class WTab : MonoBehaviour
    {
        private WTabPanel m_WTabPanel;

        private Image m_TabButtonImage;

        [SerializeField]
        private Text m_Text;

        // Use this for initialization
        private void Awake()
        {
            m_TabButtonImage = GetComponent<Image>();
        }

        private void Start()
        {
        }

        public void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            // Tabs without an Image keep their appearance.
            if (m_TabButtonImage != null)
            {
                m_TabButtonImage.sprite = aWidgetSkin.defaultButtonBackground;
            }
        }

        public void SetTabPanel(WTabPanel aWTabPanel)
        {
            m_WTabPanel = aWTabPanel;
        }

        public void PressTabButton()
        {
            m_WTabPanel.SelectTab(this);
        }

        public void SetTextLabel(string aString)
        {
            m_Text.text = aString;
        }
    }
}
