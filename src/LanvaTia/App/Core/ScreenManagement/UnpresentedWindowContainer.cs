using UnityEngine;
using UnityEngine.UI;
using LanvaTia.Widget;
using ScreenObjects = LanvaTia.App.Core.ScreenManagement;
using AppCore = LanvaTia.App.Core;

namespace LanvaTia.App.Core.ScreenManagement
{
    /// <summary>
    /// acts as a container object that hides and shows UIWindows for reference by the LayoutManager
    /// </summary>
    [ExecuteInEditMode]
    public class UnpresentedWindowContainer : MonoBehaviour
    {
        public delegate void UnpresentedWindowContainerEvent();
        public UnpresentedWindowContainerEvent onDestroy;

        public void EditorEnableWindowForEditing( UIWindow aUIWindow )
        {
            UIWindow[] allUIWindow = GetComponentsInChildren<UIWindow>( true );
            foreach( UIWindow uiWindow in  allUIWindow )
            {
                if( uiWindow == aUIWindow )
                {
                    aUIWindow.gameObject.SetActive( true );
                }
                else
                {
                    uiWindow.gameObject.SetActive( false );
                }
            }
               
        }

        public void EditorDisableWindowForEditing( UIWindow aUIWindow )
        {
            UIWindow[] allUIWindow = GetComponentsInChildren<UIWindow>(true);
            foreach (UIWindow uiWindow in allUIWindow)
            {
                uiWindow.gameObject.SetActive(false);
            }

        }

        void Awake()
        {
#if !UNITY_EDITOR
            for( int idx = 0; idx < this.transform.childCount; ++idx )
                transform.GetChild(idx).gameObject.SetActive(true);
#endif
            UIWindow[] allWindows = GetComponentsInChildren<UIWindow>();
            for (int i = 0; i < allWindows.Length; ++i)
            {
                allWindows[i].Initialize();
            }

            gameObject.GetComponent<Canvas>().enabled = false;
            gameObject.GetComponent<GraphicRaycaster>().enabled = false;
        }

        void OnDestroy()
        {
            if (onDestroy != null)
                onDestroy();
        }
    }
}
