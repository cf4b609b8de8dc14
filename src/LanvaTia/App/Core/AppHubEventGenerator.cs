/*
 * Turns AppHub's progress into named events on one PlayMaker FSM, each method sending a fixed
 * string that has to match an event name in the FSM graph for a transition to fire.
 * RequireComponent keeps an AppHub and a PlayMakerFSM on the same GameObject, but m_PlayMaker
 * itself must be assigned in the inspector.
 */
using UnityEngine;


namespace LanvaTia.App.Core
{
    [RequireComponent(typeof(AppHub))]
    [RequireComponent(typeof(PlayMakerFSM))]
    public class AppHubEventGenerator : MonoBehaviour
    {
        #region Unity
        [SerializeField]
        private PlayMakerFSM m_PlayMaker;
        #endregion // Unity

        #region Events
        public void InitializationComplete()
        {
            m_PlayMaker.SendEvent("INITIALIZATION COMPLETE");
        }

        /// <summary>
        /// Sends two events in order, dismissing the boot layer before requesting the initial
        /// context.
        /// </summary>
        public void LoadInitialContext()
        {
            m_PlayMaker.SendEvent("DISMISS BOOT LAYER");
            m_PlayMaker.SendEvent("LOAD INITIAL CONTEXT");
        }

        public void BootComplete()
        {
            m_PlayMaker.SendEvent("BOOT COMPLETE");
        }

        public void GlobalWindowsLoaded()
        {
            m_PlayMaker.SendEvent("GLOBAL WINDOWS LOADED");
        }

        public void ContextRequiresLoader()
        {
            m_PlayMaker.SendEvent("CONTEXT REQUIRES LOADER");
        }

        public void ContextLoaded()
        {
            m_PlayMaker.SendEvent("CONTEXT LOADED");
        }

        public void LoaderComplete()
        {
            //Playmaker Event, do not modify
            m_PlayMaker.SendEvent("LOADER COMPLETE");
        }

        public void LocalizationLoaded()
        {
            //Playmaker Event, do not modify
            m_PlayMaker.SendEvent("LOCALIZATION LOADED");
        }

        public void BuiltInAssetBundleLoaded()
        {
            //Playmaker Event, do not modify
            m_PlayMaker.SendEvent("BUILT-IN ASSET BUNDLES LOADED");
        }

        public void ManifestLoaded()
        {
            //Playmaker Event, do not modify
            m_PlayMaker.SendEvent("MANIFEST LOADED");
        }

        public void ApplicationPause()
        {
            m_PlayMaker.SendEvent("APPLICATION PAUSE");
        }

        public void ApplicationResume()
        {
            m_PlayMaker.SendEvent("APPLICATION RESUME");
        }

        #endregion // Events
    }

}
