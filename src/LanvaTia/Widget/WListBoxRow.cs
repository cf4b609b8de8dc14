/*
 * A list row that reports clicks to the nearest WListBox above it and repaints its own Image when
 * told whether it is selected. Awake caches the required Button and Image and subscribes to
 * clicks. A click walks up the parents through GetListBox and hands this row to that list box's
 * ListBoxItemSelected. ConfigureRowSelected paints the row with the list box skin's selected
 * color, black when there is no skin, or transparent white when unselected. Text goes through an
 * optional label, or by translation key through an optional LocalizedTextReplace.
 */
using UnityEngine;
using UnityEngine.UI;
using LanvaTia.App.Localization;

namespace LanvaTia.Widget
{
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(Image))]
    public class WListBoxRow : MonoBehaviour
    {
        private Button m_Button;

        private Image m_Image;

        [SerializeField]
        private Text m_TextLabel;

        [SerializeField]
        private LocalizedTextReplace m_LocalizedTextReplace;

        // Use this for initialization
        private void Awake()
        {
            m_Button = GetComponent<Button>();
            m_Image = GetComponent<Image>();
            // The same method group is removed in OnDestroy, so the Button stops calling into a
            // destroyed row.
            m_Button.onClick.AddListener(SelectListBoxRow);
        }

        private void OnDestroy()
        {
            m_Button.onClick.RemoveListener(SelectListBoxRow);
        }

        private void SelectListBoxRow()
        {
            WListBox aWListBox = GetListBox();
            // A row with no WListBox ancestor ignores clicks.
            if (aWListBox != null)
            {
                aWListBox.ListBoxItemSelected(this);
            }
        }

        // Update is called once per frame
        private void Update()
        {
        }

        public void ConfigureRowSelected(bool selected)
        {
            WListBox aWListBox = GetListBox();
            if (selected)
            {
                var colors = m_Button.colors;
                WidgetSkin aWidgetSkin = aWListBox.currentSkin;
                if (aWidgetSkin != null)
                {
                    m_Image.color = aWidgetSkin.widgetColors.colorSelected;
                }
                else
                {
                    m_Image.color = Color.black;
                }
                // Only the normal tint is replaced; the Button's other color states keep their
                // values.
                colors.normalColor = Color.white;
                m_Button.colors = colors;
            }
            else
            {
                // Zero alpha hides the background Image while child graphics such as the label
                // stay visible.
                m_Image.color = new Color(1f, 1f, 1f, 0f);
            }
        }

        public WListBox GetListBox()
        {
            // crawl up the tree until we find an WListBox
            Transform currentParent = transform.parent;
            // The search starts at the parent, so a WListBox on this same GameObject is never
            // returned; it gives null once it passes the root.
            while (currentParent != null)
            {
                WListBox aWListBox = currentParent.GetComponent<WListBox>();
                if (aWListBox != null)
                {
                    return aWListBox;
                }
                currentParent = currentParent.parent;
            }
            return null;
        }

        public string GetText()
        {
            if (m_TextLabel != null)
            {
                return m_TextLabel.text;
            }
            return string.Empty;
        }

        public void SetText(string rowText)
        {
            if (m_TextLabel != null)
            {
                m_TextLabel.text = rowText;
            }
        }

        public void SetTextFromTranslationKey(int aTranslationKey)
        {
            if (m_LocalizedTextReplace != null)
            {
                m_LocalizedTextReplace.SetTranslationKey(aTranslationKey);
            }
        }
    }
}
