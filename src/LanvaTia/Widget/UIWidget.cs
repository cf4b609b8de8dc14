/*
 * Base for skinned UI widgets: Awake and Start are forwarded to abstract hooks, and skins are
 * applied through SetWidgetSkin unless the widget opts out.
 */
using UnityEngine;

namespace LanvaTia.Widget
{
	public abstract class UIWidget : MonoBehaviour
	{
		[SerializeField]
		private bool m_DontUseSkin;
		private WidgetSkin m_CurrentSkin;

		public bool dontUseSkin
		{
			get { return m_DontUseSkin;}
			set { m_DontUseSkin = value;}
		}
		void Awake()
		{
			OnWidgetAwake();
		}

		void Start()
		{
			OnWidgetStart();
		}


		internal abstract void OnWidgetAwake();
		internal abstract void OnWidgetStart();
		internal abstract void UpdateWidget();
		internal abstract void UpdateWidgetSkin(WidgetSkin aWidgetSkin);

		public WidgetSkin currentSkin
		{
			get
			{
				// With no skin assigned, the default skin of the nearest UIWindow's skin manager
				// is returned instead, or null if there is no window or manager.
				if (m_CurrentSkin == null)
				{
					UIWindow aWindow = window;
					
					if (aWindow != null && aWindow.widgetSkinManager != null)
					{
						return aWindow.widgetSkinManager.defaultWidgetSkin;
					}

					return null;
				}
			
				return m_CurrentSkin;
			}
		}

		public UIWindow window
		{
			get
			{
				// Look for windows in myself and all my parents.
				for (Transform t = gameObject.transform; t != null; t = t.parent)
				{
					UIWindow aWindow = t.GetComponent<UIWindow>();
					
					if (aWindow != null)
					{
						return aWindow;
					}
				}

				return null;
			}
		}
		
		internal void SetWidgetSkin(WidgetSkin aWidgetSkin)
		{
			if (!m_DontUseSkin)
			{
				m_CurrentSkin = aWidgetSkin;
				UpdateWidgetSkin(aWidgetSkin);
			}
			else
			{
				// Opted-out widgets drop any skin and skip UpdateWidgetSkin, so currentSkin falls
				// back to the window default.
				m_CurrentSkin = null;
			}
		}

	}
}
