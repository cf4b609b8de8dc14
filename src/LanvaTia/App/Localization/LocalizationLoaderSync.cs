/*
 * Bootstrap step that tries the server first and falls back to local or default data, waiting for
 * whichever path completes before it marks the localization loader state done. OnInitialize must
 * run before ProcessNode: it subscribes both handlers and raises the wait flag. Only a successful
 * server load or the local-done event lowers that flag. A failed server load starts the local
 * fallback instead of ending the wait.
 */
using System.Collections;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using UnityEngine;

namespace LanvaTia.App.Localization
{
    public class LocalizationLoaderSync : IBootstrapLoader
    {
        public LocalizationLoaderSync(   LocalizationManager localizationManager, 
                                         GameData gameData,
                                         GameEventManager eventManager)
        {
            _localizationManager = localizationManager;
            _gameData            = gameData;
            _eventManager        = eventManager;
        }

        public void OnInitialize()
        {
            _localizationManager.OnLoadServerDone += OnLoadServerDone;
            _localizationManager.OnLoadLocalDone += OnLoadLocalDone;

            // The flag is raised here rather than in ProcessNode, so each wait relies on a
            // preceding OnInitialize call.
            _isWaitingForSync = true;
        }

        public System.Collections.IEnumerator ProcessNode()
        {            
            _progress = 0.0f;

            _localizationManager.LoadFromServer();

            // The wait ends on server success, or on local completion after a server failure.
            yield return new WaitWhile(delegate { return _isWaitingForSync; });

            // Runs only after the wait, so the state reports done no matter which source supplied
            // the strings.
            BootstrapLoaderState loaderState = BootstrapLoaderState.GetFromCache(_gameData);
            loaderState.localizationLoaderState.isDone         = true;
            loaderState.localizationLoaderState.haveNewData     = false;
            _eventManager.Track( 665670433, null );

            _progress = 1.0f;
        }

        private void OnLoadLocalDone()
        {
            _isWaitingForSync = false;
        }

        private void OnLoadServerDone( bool isSuccess )
        {            
            if (isSuccess)
            {
                _isWaitingForSync = false;
            }
            else
            {
                // Leaves the flag set; the wait ends when this fallback raises OnLoadLocalDone.
                _localizationManager.LoadFromLocalOrDefault();
            }
        }

        public float GetProgress()
        {
            return _progress;
        }

        public void ResetProgress()
        {
            _progress = 0.0f;
        }

        private bool                    _isWaitingForSync;
        private float                   _progress;
        private LocalizationManager     _localizationManager;  
        private GameData                _gameData;
        private GameEventManager        _eventManager;
    }
}
