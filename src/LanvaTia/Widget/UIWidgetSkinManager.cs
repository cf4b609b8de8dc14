/*
 * A game system that holds one default widget skin, assigned in the inspector or through its
 * read-write property. Every lifecycle callback it overrides from AbstractGameSystem has an empty
 * body, so level, context and pause events leave the stored skin untouched.
 */
using UnityEngine;
using LanvaTia.App.Core;

namespace LanvaTia.Widget
{
    public class UIWidgetSkinManager : AbstractGameSystem 
    {
        /// <summary>
        /// Holds a serialized asset reference, which stays null until one is assigned.
        /// </summary>
        [SerializeField]
        private WidgetSkin m_DefaultWidgetSkin;
        
        //---------------------------------------------------------------------
        //
        //                          Accessors
        //
        //---------------------------------------------------------------------
        
        public WidgetSkin defaultWidgetSkin
        {
            get
            {
                return this.m_DefaultWidgetSkin;
            }
            
            // Replacing the skin here does not notify any widget, and nothing in this class
            // reapplies the new skin to existing widgets.
            set
            {
                this.m_DefaultWidgetSkin = value;
            }
        }
        

        //---------------------------------------------------------------------
        //
        //                      Methods from AbstractGameSystem
        //
        //---------------------------------------------------------------------
        
        public override void OnLevelLoaded(Level aLevel)
        {
        }
        
        public override void OnLevelReset(Level aLevel)
        {
        }
        
        public override void OnContextLoaded(Context aContext)
        {
        }
        
        public override void OnContextUnloaded(Context aContext)
        {
        }

        public override void OnAppPaused()
        {
        }
        
        public override void OnAppResumed()
        {
        }
    }
}
