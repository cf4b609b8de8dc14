using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace LanvaTia.Widget
{
    /**
	 * Container that provides the ability to stack on more widgets
     * <summary>Container that provides the ability to stack on more widget</summary>
	 */
    public class WPanel : UIWidget
    {
        [SerializeField]
        private int m_BackgroundImageIndex;

        [SerializeField]
        private bool maskChildren;

        private Image m_Image;

        /// <summary>
        /// When a widget has been added to a WPanel
        /// </summary>
        public event ActionOnWidgetAdded OnWidgetAdded;

        /// <summary>
        /// When a widget has been removed from the WPanel
        /// </summary>
        public event ActionOnWidgetAdded OnWidgetRemoved;

        /// <summary>
        /// Fill the result list with contained widgets
        /// </summary>
        /// <param name="results"></param>
        /// <returns>Number of contained Widgets</returns>
        public int GetChildrenWidgets(List<UIWidget> results)
        {
            int containedWidgets = 0;
            for (int i = 0; i < this.transform.childCount; i++)
            {
                var childUIWidget = this.transform.GetChild(i).GetComponent<UIWidget>();
                if (childUIWidget != null)
                {
                    containedWidgets += 1;
                    results.Add(childUIWidget);
                }
            }
            return containedWidgets;
        }

        private void BindWidgets()
        {
            m_Image = GetComponent<Image>();
        }

        /// <summary>
        /// Add a UIWidget to the panel as a child object (will not mess with the transforms)
        /// </summary>
        /// <param name="aWidget">UIWidget to be added</param>
        public void AddWidget(UIWidget aWidget)
        {
			// Reparenting always happens; OnWidgetAdded is raised only when someone subscribes.
			// Passing false keeps local transform values instead of preserving world position.
			aWidget.transform.SetParent(this.transform, false);
			if (OnWidgetAdded != null)
			{
				OnWidgetAdded(this, aWidget);
			}
        }

        /// <summary>
        /// Remove a UIWidget from the panel (will not mess with the transforms)
        /// </summary>
        /// <param name="aWidget">UIWidget to be removed</param>
        /// <returns>Success of widget removed</returns>
        public bool RemoveWidget(UIWidget aWidget)
        {
			// Fails if the widget is not a direct child.
			if (aWidget.transform.parent == this.transform)
			{
				aWidget.transform.SetParent(null, false);
				if (OnWidgetRemoved != null)
				{
					OnWidgetRemoved(this, aWidget);
				}
				return true;
			}
			return false;
        }

        internal override void UpdateWidgetSkin(WidgetSkin aWidgetSkin)
        {
            m_Image.sprite = aWidgetSkin.GetDialogBackground(m_BackgroundImageIndex);
            m_Image.color = aWidgetSkin.widgetColors.colorDialogBackground;
        }

        internal override void OnWidgetAwake()
        {
            BindWidgets();

            // Mask is added at runtime and clips children to this panel's Image.
            if (maskChildren)
            {
                this.gameObject.AddComponent<UnityEngine.UI.Mask>();
            }
        }

        internal override void OnWidgetStart()
        {
            // Check the objects that we are parenting to load existing widgets that are set in the editor
            foreach (Transform child in this.transform)
            {
                var aWidget = child.GetComponent<UIWidget>();
                if (aWidget != null)
                {
                    this.AddWidget(aWidget);
                }
            }
        }

        internal override void UpdateWidget()
        {
        }

        public delegate void ActionOnWidgetAdded(WPanel src, UIWidget aWidget);

        public delegate void ActionOnWidgetRemoved(WPanel src, UIWidget aWidget);
    }
}
