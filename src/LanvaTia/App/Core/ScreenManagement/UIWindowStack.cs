/*
 * Keeps UI windows as children of this transform and treats the last sibling as the top of a
 * stack. Pushing presents a window and moves it to the end. Popping removes the matching child
 * window, or every child window when given null. The top queries scan from the last child
 * backwards.
 */
using UnityEngine;
using System.Collections.Generic;
using LanvaTia.Widget;
using AppCore = LanvaTia.App.Core;
using Zenject;

namespace LanvaTia.App.Core.ScreenManagement
{
    public class UIWindowStack : MonoBehaviour
    {
        public void PopUIWindow(UIWindow aWindow)
        {
            if (transform.childCount > 0)
            {
                // Walks backwards so children that leave this transform during Remove do not shift
                // the indices still to be visited.
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    GameObject child = transform.GetChild(i).gameObject;
                    // A null argument matches every child, which clears the whole stack.
                    if (aWindow == null || child == aWindow.gameObject)
                    {
                        UIWindow window = child.GetComponent<UIWindow>();
                        window.Remove(null);
                    }
                }
            }
        }

        public void PushUIWindow(LanvaTia.Widget.UIWindow aWindow)
        {
            PushUIWindow(aWindow, false);
        }

        public void PushUIWindow(LanvaTia.Widget.UIWindow aWindow, bool modal)
        {
            aWindow.Present();
            // Passing false keeps the window's local layout values instead of adjusting them to
            // preserve its world position.
            aWindow.transform.SetParent(this.transform, false);
            aWindow.transform.SetAsLastSibling();
        }

        public UIWindow GetTopUIWindow()
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(transform.childCount - 1).GetComponent<LanvaTia.Widget.UIWindow>();
            }
            return null;
        }

        public GameObject GetTopUIHandler()
        {
            // Returns the highest window that has a PlayMaker handler assigned, skipping any
            // windows above it that have none.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Transform child = transform.GetChild(i);
                UIWindow window = child.GetComponent<UIWindow>();

                if (window != null && window.m_UIHandler != null)
                {
                    return child.gameObject;
                }
            }

            return null;
        }

        void OnDestroy()
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                UIWindow window = transform.GetChild(i).GetComponent<UIWindow>();
                if (window != null)
                {
                    window.Remove(null);
                }
            }
        }

        [Inject]
        Logger logger;
    }


}
