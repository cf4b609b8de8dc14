/*
 * Groups WRadioButton descendants under the required ToggleGroup and tracks which one is on.
 * OnWidgetAwake caches the group and registers each WRadioButton found by GetComponentsInChildren,
 * which links its Toggle to this group and parents it here. It then selects the button at
 * m_DefaultSelected unless that is -1. Buttons report Toggle changes back through OnValueChanged,
 * which updates the selection and raises the selected or unselected event. Indices used throughout
 * are transform sibling indices, not positions in the button array.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

namespace LanvaTia.Widget
{
    [RequireComponent(typeof(ToggleGroup))]
    public class WRadioButtonPanel : UIWidget
    {
        private ToggleGroup m_ToggleGroup;

        private WRadioButton m_SelectedRadioButton;

        [SerializeField]
        private int m_DefaultSelected;

        public ToggleGroup toggleGroup
        {
            get
            {
                return m_ToggleGroup;
            }
        }

        /// <summary>
        /// When a radio button has been selected
        /// </summary>
        public event ActionRadioButtonSelected OnRadioButtonSelected;

        /// <summary>
        /// When a radio button was not selected
        /// </summary>
        public event ActionRadioButtonUnselected OnRadioButtonUnselected;

        public void AddRadioButton(WRadioButton aRadioButton)
        {
            // The panel is linked before reparenting; SetParent with false keeps the button's
            // local transform values.
            aRadioButton.SetRadioButtonPanel(this);
            aRadioButton.transform.SetParent(this.transform, false);
        }

        public bool RemoveRadioButton(WRadioButton aRadioButton)
        {
            // Only direct children are removed; the button is unlinked from the group before it is
            // detached to the root.
            if (aRadioButton.transform.parent == this.transform)
            {
                aRadioButton.SetRadioButtonPanel(null);
                aRadioButton.transform.SetParent(null, false);
                return true;
            }
            return false;
        }

        internal void OnValueChanged(WRadioButton aRadioButton, bool aBoolean)
        {
            if (aBoolean)
            {
                m_SelectedRadioButton = aRadioButton;
                if (OnRadioButtonSelected != null)
                {
                    OnRadioButtonSelected(this, aRadioButton);
                }
            }
            else
            {
                // Turning a button off always raises the unselected event, but clears the stored
                // selection only if that button was the stored one.
                if (m_SelectedRadioButton == aRadioButton)
                {
                    m_SelectedRadioButton = null;
                }
                if (OnRadioButtonUnselected != null)
                {
                    OnRadioButtonUnselected(this, aRadioButton);
                }
            }
        }

        public int GetSelectedIndex()
        {
            if (m_SelectedRadioButton == null)
            {
                return -1;
            }
            return GetIndexForRadioButton(m_SelectedRadioButton);
        }

        public int GetRadioButtonCount()
        {
            return GetRadioButtons().Length;
        }

        public WRadioButton[] GetRadioButtons()
        {
            // This overload finds only active components, including ones on deeper descendants.
            return this.GetComponentsInChildren<WRadioButton>();
        }

        public int GetIndexForRadioButton(WRadioButton m_SelectedRadioButton)
        {
            WRadioButton[] radioButtons = GetRadioButtons();
            foreach (WRadioButton aRadioButton in radioButtons)
            {
                if (m_SelectedRadioButton == aRadioButton)
                {
                    // A sibling index counts all children of the button's parent, not just radio
                    // buttons: with a label as first child, the first button has index 1.
                    return aRadioButton.transform.GetSiblingIndex();
                }
            }

            return -1;
        }

        public WRadioButton GetRadioButtonAtIndex(int index)
        {
            WRadioButton[] radioButtons = GetRadioButtons();
            foreach (WRadioButton aRadioButton in radioButtons)
            {
                // Returns the first button whose sibling index matches, or null when none does.
                if (aRadioButton.transform.GetSiblingIndex() == index)
                {
                    return aRadioButton;
                }
            }
            return null;
        }

        public void SetSelectedRadioButton(int m_DefaultSelected)
        {
            WRadioButton aRadioButton = GetRadioButtonAtIndex(m_DefaultSelected);
            // An index with no matching button is ignored; otherwise setting the Toggle on reaches
            // OnValueChanged through the button's listener.
            if (aRadioButton != null)
            {
                aRadioButton.SetSetSelected();
            }
        }

        internal override void OnWidgetAwake()
        {
            m_ToggleGroup = GetComponent<ToggleGroup>();

            // Check the objects that we are parenting to load existing widgets that are set in the editor
            WRadioButton[] radioButtons = GetRadioButtons();
            foreach (WRadioButton aRadioButton in radioButtons)
            {
                this.AddRadioButton(aRadioButton);
            }

            // -1 means no default selection.
            if (m_DefaultSelected != -1)
            {
                SetSelectedRadioButton(m_DefaultSelected);
            }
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

        public delegate void ActionRadioButtonSelected(WRadioButtonPanel src, WRadioButton newSelected);

        public delegate void ActionRadioButtonUnselected(WRadioButtonPanel src, WRadioButton oldSelected);
    }
}
