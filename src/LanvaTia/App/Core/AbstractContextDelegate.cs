/*
 * Base MonoBehaviour for per-Context callbacks. Subclasses must handle load, unload and destroy,
 * and may override initialization.
 */
using UnityEngine;

namespace LanvaTia.App.Core
{
    public abstract class AbstractContextDelegate : MonoBehaviour
    {
        public abstract void OnContextLoaded(Context applicationScreen);
        public abstract void OnContextUnloaded(Context applicationScreen);
        public abstract void OnContextDestroyed(Context applicationScreen);

        /// <summary>
        /// By default initialization completes at once by invoking onLoadComplete synchronously,
        /// and the loading screen is not touched.
        /// </summary>
        public virtual void OnContextInitialize(Context applicationScreen, LoadingScreen loadingScreen, OnLoadProgressComplete onLoadComplete)
        {
            onLoadComplete();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
