/*
 * Holds a skin's serialized look for widgets: sprites for labels, sliders, scroll bars, buttons,
 * dialogs and list boxes, plus three nested groups for widget colors, progress bars and tab
 * panels, all edited in the Unity inspector. Widgets read it through read-only properties when
 * their UpdateWidgetSkin runs; WTextTicker, for one, takes the widget background color and the
 * label sprite. Fields with no property are serialized but not exposed by these classes. The
 * component's own Start and Update do nothing.
 */
using UnityEngine;

namespace LanvaTia.Widget
{
    /// <summary>
    /// Serializable, so it is saved as a nested part of the skin component; its button sprite has
    /// no property.
    /// </summary>
    [System.Serializable]
    public class TabPanelSkin
    {
        [SerializeField]
        private Sprite m_TabHeaderBackground;

        [SerializeField]
        private Sprite m_TabBodyBackground;

        [SerializeField]
        private Sprite m_TabButtonBackground;

        public Sprite tabHeaderBackground
        {
            get { return m_TabHeaderBackground; }
        }

        public Sprite tabBodyBackground
        {
            get { return m_TabBodyBackground; }
        }
    }

    /// <summary>
    /// Sprites and fill color for progress bars, saved nested inside the skin.
    /// </summary>
    [System.Serializable]
    public class ProgressBarSkin
    {
        [Space(8)]
        [SerializeField]
        private Sprite m_ProgressBarBackground;

        [SerializeField]
        private Sprite m_ProgressBarForeground;

        [SerializeField]
        private Color  m_ProgressBarFillColor;

        public Sprite progressBarBackground
        {
            get { return m_ProgressBarBackground; }
        }

        public Sprite progressBarForeground
        {
            get { return m_ProgressBarForeground; }
        }

        public Color progressBarFillColor
        {
            get { return m_ProgressBarFillColor; }
        }
    }

    /// <summary>
    /// Colors shared by widgets; the highlighted color is stored but has no property.
    /// </summary>
    [System.Serializable]
    public class WidgetColors
    {
        [Space(8)]
        [SerializeField]
        private Color m_ColorDialogBackground;

        [SerializeField]
        private Color m_ColorWidgetBackground;

        [SerializeField]
        private Color m_ColorSelected;

        [SerializeField]
        private Color m_ColorHighlighted;

        public Color colorSelected
        {
            get { return m_ColorSelected; }
        }
        
        public Color colorWidgetBackground
        {
            get { return m_ColorWidgetBackground; }
        }
        
        public Color colorDialogBackground
        {
            get { return m_ColorDialogBackground; }
        }
    }

    public class WidgetSkin : MonoBehaviour
    {

        /// <summary>
        /// Header and Space only shape the inspector layout, adding a section title and 8-pixel
        /// gaps between groups.
        /// </summary>
        [Header("Asset Bundling Rules")]

        [SerializeField]
        private string  m_SkinName;

        [Space(8)]
        [SerializeField]
        private Sprite  m_FontHeader1;

        [SerializeField]
        private Sprite  m_FontHeader2;


        [Space(8)]
        [SerializeField]
        private Sprite  m_LabelBackground;


        [Space(8)]
        // Slider
        [SerializeField]
        private Sprite m_SliderBackground;

        [SerializeField]
        private Sprite m_SliderFill;

        [SerializeField]
        private Sprite m_SliderNub;

        
        [Space(8)]
        [SerializeField]
        private WidgetColors m_WidgetColors;

        [Space(8)]
        [SerializeField]
        private Sprite m_TextField;

        [Space(8)]
        [SerializeField]
        private Sprite  m_FontBodyMain;

        [SerializeField]
        private Sprite  m_FontBodySub;

        [Space(8)]
        [SerializeField]
        private Sprite[] m_DialogBackground;
        

        [SerializeField]
        private Sprite  m_DefaultButtonBackground;


        [Space(8)]
        [SerializeField]
        private  Sprite m_ListBoxBackground;


        // Atlas for specific game widgets.
        [Space(8)]
        [SerializeField]
        private Sprite m_DefaultButtonBackgroundAtl1;

        [SerializeField]
        private Sprite m_DefaultButtonBackgroundAtl2;


        [Space(8)]
        [SerializeField]
        private Sprite m_ScrollBarVerticalBG;

        [SerializeField]
        private Sprite m_ScrollBarVerticalNub;

        [SerializeField]
        private Sprite m_ScrollBarHorizontalBG;

        [SerializeField]
        private Sprite m_ScrollBarHorizontalNub;

        [SerializeField]
        private ProgressBarSkin m_ProgressBarSkin;

        [SerializeField]
        private TabPanelSkin m_TabPanelSkin;

        public ProgressBarSkin progressBarSkin
        {
            get { return m_ProgressBarSkin;}
        }

        public TabPanelSkin tabPanelSkin
        {
            get { return m_TabPanelSkin;}
        }

        public WidgetColors widgetColors
        {
            get { return m_WidgetColors; }
        }

        /// <summary>
        /// Serialized name of an asset bundle variant, with no property in this class.
        /// </summary>
        [SerializeField]
        private string m_AssetBundleMainVariant;

        public Sprite scrollBarVerticalBG
        {
            get { return m_ScrollBarVerticalBG; }
        }
        
        public Sprite scrollBarVerticalNub
        {
            get { return m_ScrollBarVerticalNub; }
        }

        public Sprite defaultButtonBackground
        {
            get { return m_DefaultButtonBackground; }
        }


        public Sprite labelBackground
        {
            get { return m_LabelBackground; }
        }

        public Sprite sliderBackground
        {
            get { return m_SliderBackground; }
        }

        /// <summary>
        /// The only settable property, so code can swap the fill sprite at runtime; widgets see the
        /// change the next time they read the skin.
        /// </summary>
        public Sprite sliderFill
        {
            get { return m_SliderFill; }
            set { m_SliderFill = value; }
        }

        public Sprite sliderNub
        {
            get { return m_SliderNub; }
        }

        public Sprite listBoxBackground
        {
            get { return m_ListBoxBackground; }
        }

        public Sprite GetDialogBackground(int aBackgroundImageIndex)
        {
            // An out-of-range index gives null instead of throwing. With three sprites, indices 0
            // to 2 return them, while 3 or -1 returns null, so callers must handle a null sprite.
            if (aBackgroundImageIndex < 0 || aBackgroundImageIndex >= m_DialogBackground.Length)
            {
                return null;
            }

            return m_DialogBackground[aBackgroundImageIndex];
        }

        /// <summary>
        /// Empty Unity message methods; the skin has no per-frame behavior.
        /// </summary>
        void Start()
        {
        }

        void Update()
        {
        
        }

        public string GetSkinName()
        {
            // Returns the name set in the inspector; nothing else in this class reads it.
            return m_SkinName;
        }
    }
}
