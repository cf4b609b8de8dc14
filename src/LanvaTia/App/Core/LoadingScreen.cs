/*
 * Shows load progress in a UIWindow and passes on its progress bar events. Start hooks the
 * window's present and remove callbacks. On present, the bar is initialized and its events are
 * forwarded through this component's own events. When the bar animation finishes,
 * AppHubEventGenerator is told loading is complete and the window is removed. On removal,
 * OnLoadingScreenRemoved fires once and all subscribers are cleared.
 */
using UnityEngine;
using Zenject;
using LanvaTia.Widget;

namespace LanvaTia.App.Core
{
    public class LoadingScreen : MonoBehaviour
    {
        [Inject]
        private AppHubEventGenerator m_AppHubEventGenerator;

        [SerializeField]
        private LanvaTia.Widget.UIWindow m_Window;
        [SerializeField]
        private LanvaTia.Widget.WProgressBar m_ProgressBar;

        public event System.Action OnLoadingScreenRemoved;
        public event LanvaTia.Widget.WProgressBar.ActionProgressBarChanged OnProgressBarChanged;
        public event LanvaTia.Widget.WProgressBar.ActionProgressBarAnimationFinished OnProgressBarAnimationFinished;

        private void Start()
        {
            m_Window.OnPresentComplete += OnWindowPresent;
            m_Window.OnRemoveComplete += OnWindowRemoved;
        }

        private void OnWindowPresent()
        {
            m_ProgressBar.Initialize();

            // These are subscribed on each present and unsubscribed on removal, so repeated
            // showings do not stack handlers.
            m_ProgressBar.OnProgressBarChanged += ProgressBarChanged;
            m_ProgressBar.OnProgressBarAnimationFinished += ProgressBarAnimationFinished;
        }

        private void OnWindowRemoved()
        {
            if (OnLoadingScreenRemoved != null)
            {
                OnLoadingScreenRemoved();
            }
            // Cleared so handlers added for one showing are not called on the next.
            OnLoadingScreenRemoved = null;

            if (m_ProgressBar != null)
            {
                m_ProgressBar.OnProgressBarChanged -= ProgressBarChanged;
                m_ProgressBar.OnProgressBarAnimationFinished -= ProgressBarAnimationFinished;
            }
            OnProgressBarChanged = null;
            OnProgressBarAnimationFinished = null;
        }

        public void UpdateProgress(float progress)
        {
            m_ProgressBar.SetProgress(progress);
        }

        private void ProgressBarChanged(WProgressBar src, float currentValue, float newValue, float maxValue)
        {
            if (OnProgressBarChanged != null)
            {
                OnProgressBarChanged(src, currentValue, newValue, maxValue);
            }
        }

        private void ProgressBarAnimationFinished(WProgressBar src)
        {
            if (OnProgressBarAnimationFinished != null)
            {
                OnProgressBarAnimationFinished(src);
            }
            // Outside listeners run first, then loading completion is signalled, then removal
            // starts, which leads to OnWindowRemoved.
            m_AppHubEventGenerator.LoaderComplete();
            m_Window.Remove();
        }
    }
}
