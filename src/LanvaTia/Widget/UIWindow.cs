/*
 * A sealed presentable window that runs an optional AnimationConfig on the way in and out. When
 * each animation finishes, or at once when there is none, it raises OnPresentComplete or
 * OnRemoveComplete. Remove either returns the window to the off-screen canvas or destroys it, then
 * notifies listeners, including an optional one-shot callback. Every frame it asks each active
 * child UIWidget to update, and SetWidgetSkin pushes a skin to the child widgets present at that
 * moment.
 */
using UnityEngine;
using DG.Tweening;
using Zenject;

using AppCore = LanvaTia.App.Core;
using Widget = LanvaTia.Widget;

namespace LanvaTia.Widget
{
    [RequireComponent(typeof(CanvasGroup))]
    public sealed class UIWindow : AppCore.ScreenManagement.PresentableCanvasObject
    {
        private WidgetSkin m_DefaultWidgetSkin;
        private WPanel m_MainPanel = null;
        private WidgetSkin m_WidgetSkin = null;
        /// <summary>
        /// Returns the Zenject-injected manager, which stays null until injection has run.
        /// </summary>
        public UIWidgetSkinManager widgetSkinManager
        {
            get
            {
                return m_WidgetSkinManager;
            }
        }

        public WidgetSkin widgetSkin
        {
            get
            {
                return m_WidgetSkin;
            }
        }

        public delegate void UIWindowEvent();
        public event UIWindowEvent OnPresentComplete;
        public event UIWindowEvent OnRemoveComplete;
        /// <summary>
        /// UIWindowStack.PushUIWindow calls this before reparenting the window under the stack.
        /// </summary>
        internal void Present()
        {
            if (GetComponent<AppCore.ScreenManagement.AnimationConfig>())
                GetComponent<AppCore.ScreenManagement.AnimationConfig>().AnimateIn(PresentComplete);
            else
                PresentComplete();
        }

        void PresentComplete()
        {
            if (OnPresentComplete != null)
                OnPresentComplete();
        }


        // Update is called once per frame
        private void Update()
        {
            // Looks the widgets up again every frame, so widgets added or removed later are picked
            // up without any registration.
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
            foreach ( UIWidget widget in widgets)
            {
                widget.UpdateWidget();
            }
        }
        /// <summary>
        /// The callback is subscribed to OnRemoveComplete for one completion only, then
        /// unsubscribes itself.
        /// </summary>
        public void Remove(UIWindowEvent removeCompleteCallback = null)
        {
            if (removeCompleteCallback != null)
            {
                // Declared as null first so the lambda can refer to its own delegate when it
                // unsubscribes.
                UIWindowEvent oneShot = null;
                oneShot = () => { OnRemoveComplete -= oneShot; removeCompleteCallback(); };
                OnRemoveComplete += oneShot;
            }

            // Without an AnimationConfig, RemoveComplete runs synchronously inside this call.
            if (GetComponent<AppCore.ScreenManagement.AnimationConfig>())
                GetComponent<AppCore.ScreenManagement.AnimationConfig>().AnimateOut(RemoveComplete);
            else
                RemoveComplete();


        }

        void RemoveComplete()
        {
            // When ReturnToOffScreenCanvas returns false the object is destroyed, and Unity defers
            // that until the end of the frame, so the listeners below still run on this object.
            if (!ReturnToOffScreenCanvas())
                GameObject.Destroy(gameObject);

            if (OnRemoveComplete != null)
                OnRemoveComplete();
        }


        void Awake()
        {
            // Only the first WPanel found among the children gets its add and remove events
            // hooked.
            m_MainPanel = GetComponentInChildren<WPanel>();
            if (m_MainPanel != null)
            {
                m_MainPanel.OnWidgetAdded += OnWidgetAdded;
                m_MainPanel.OnWidgetRemoved += OnWidgetRemoved;
            }
        }

        void Start()
        {
            ValidateChildren();
        }

        public void OnWidgetAdded(WPanel src, UIWidget aWidget)
        {
        }

        public void OnWidgetRemoved(WPanel src, UIWidget aWidget)
        {
        }

        void OnTransformChildrenChanged()
        {
            ValidateChildren();
        }

        void ValidateChildren()
        {
        }

        public void SetWidgetSkin( WidgetSkin aWidgetSkin )
        {
            m_WidgetSkin = aWidgetSkin;
            // Only widgets that are present and active now receive the skin; widgets added later
            // are not updated here.
            UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
            foreach (UIWidget widget in widgets)
            {
                widget.SetWidgetSkin(aWidgetSkin);
            }
        }

        [Inject] private UIWidgetSkinManager m_WidgetSkinManager;
        /// <summary>
        /// UIWindowStack.GetTopUIHandler reads this to find the topmost window that has a handler.
        /// </summary>
        public PlayMakerFSM m_UIHandler;
    }


}
