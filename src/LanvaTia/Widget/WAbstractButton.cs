/*
 * A base button widget that raises OnButtonPressed with itself as the source whenever
 * ButtonPressed is called. OnWidgetAwake caches the required Button and Image components.
 * UpdateWidgetSkin then writes the skin's default button background onto that Image. Awake must
 * therefore run before any skin update, or the cached Image is still null and the update throws.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LanvaTia.Widget
{
    /// <summary>
    /// RequireComponent makes Unity add a Button and an Image when this component is attached, so
    /// the GetComponent lookups in OnWidgetAwake can find them.
    /// </summary>
    [RequireComponent(typeof(Button))]
    [RequireComponent(typeof(Image))]
    public class WAbstractButton : UIWidget
    {
        //---------------------------------------------------------------------
        //
        //                          Public Types
        //
        //---------------------------------------------------------------------

        public delegate void ActionOnButtonPressed(WAbstractButton src);

        //---------------------------------------------------------------------
        //
        //                          Fields
        //
        //---------------------------------------------------------------------

        private Button m_Button;
        private Image m_ButtonBGImage;

        //---------------------------------------------------------------------
        //
        //                          Events
        //
        //---------------------------------------------------------------------

        public event ActionOnButtonPressed OnButtonPressed;

        //---------------------------------------------------------------------
        //
        //                          Public Methods
        //
        //---------------------------------------------------------------------

        public void ButtonPressed()
        {
            // Nothing in this class wires ButtonPressed to the Button's click event, so presses
            // reach subscribers only if something else calls this method.
            if (OnButtonPressed != null)
            {
                OnButtonPressed(this);
            }
        }

        //---------------------------------------------------------------------
        //
        //                          Methods from UIWidget
        //
        //---------------------------------------------------------------------

        internal override void OnWidgetAwake()
        {
            this.m_Button = GetComponent<Button>();
            this.m_ButtonBGImage = GetComponent<Image>();
        }

        internal override void OnWidgetStart()
        {
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            // Overwrites whatever sprite the Image already had. A null skin throws here, because
            // its property is read without a check.
            this.m_ButtonBGImage.sprite = aWidgetSkin.defaultButtonBackground;
        }

        internal override void UpdateWidget()
        {
        }
    }
}    
