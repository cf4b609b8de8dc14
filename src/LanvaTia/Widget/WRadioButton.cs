using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using LanvaTia.App.Localization;

namespace LanvaTia.Widget
{
    /// <summary>
    /// A radiobutton is composed of a Toggle and a ToggleGroup.
    /// The means that a UIWidget of WRadioButton and WRadioButtonPanel need to exists for the composition.
    /// As a long as the Toggles are children of WRadioButtonPanel, their function will be handle at the Panel level
    /// We hold references at both levels to ensure functionality at both levels, such as the button being selected programmatically
    /// and the panel working as expected
    /// </summary>
    [RequireComponent(typeof(Toggle))]
    public class WRadioButton : UIWidget
    {
        private WRadioButtonPanel m_RadioButtonPanel;

        private Toggle m_Toggle;

        [SerializeField]
        private Text m_Text;

        [SerializeField]
        private Image m_CheckMarkBackground;

        [SerializeField]
        private Image m_CheckMarkImage;

        [SerializeField]
        private LocalizedTextReplace m_LocalizedTextReplace;

        public WRadioButtonPanel radioButtonPanel
        {
            get
            {
                return m_RadioButtonPanel;
            }
        }

        internal void SetRadioButtonPanel(WRadioButtonPanel aRadioButtonPanel)
        {
            m_RadioButtonPanel = aRadioButtonPanel;
            if (m_Toggle == null)
            {
                m_Toggle = GetComponent<Toggle>();
            }
            if (aRadioButtonPanel == null)
            {
                m_Toggle.group = null;
            }
            else
            {
                m_Toggle.group = aRadioButtonPanel.toggleGroup;
            }
        }

        public void SetSetSelected()
        {
            m_Toggle.isOn = true;
        }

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

        public bool GetSelected()
        {
            return m_Toggle.isOn;
        }

        /// <summary>
        /// Forwarded from the Toggle to the panel so the panel can track the current selection.
        /// </summary>
        internal void OnValueChanged(bool aBoolean)
        {
            if (m_RadioButtonPanel != null)
            {
                m_RadioButtonPanel.OnValueChanged(this, aBoolean);
            }
        }

        internal override void OnWidgetAwake()
        {
            m_Toggle = GetComponent<Toggle>();
            // m_Toggle is assigned here (SetRadioButtonPanel fetches it itself if called earlier),
            // so the setters need Awake to have run.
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
