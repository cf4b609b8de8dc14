/*
 * Bootstrap step that makes sure local or default localization is loaded before it continues, then
 * starts a server load without waiting for it. OnInitialize must run first so that the server-done
 * handler is subscribed. Whenever the server load finishes, that handler marks the localization
 * loader state done with no new data and tracks an event. Progress goes from 0 straight to 1 when
 * the coroutine ends.
 */
using System;
using System.Collections;
using LanvaTia.App.Core.Bootstrapping;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using UnityEngine;

namespace LanvaTia.App.Localization
{
    public class LocalizationLoaderAsync : IBootstrapLoader
    {
        public System.Action onCompleted;

        public LocalizationLoaderAsync(LocalizationManager localizationManager, GameData gameData,
                                        GameEventManager eventManager)
        {
            _localizationManager = localizationManager;
            _gameData            = gameData;
            _eventManager        = eventManager;
        }

        public void OnInitialize()
        {
            _localizationManager.OnLoadServerDone += OnLoadServerDone;
        }

        public System.Collections.IEnumerator ProcessNode()
        {
            _progress = 0.0f;
            // The local load is requested only when nothing is loaded locally yet; otherwise the
            // step goes straight to the server request.
            if (!_localizationManager.GetIsLocalLoaded())
            {
                _isWaitingForsync = true;
                _localizationManager.OnLoadLocalDone += OnLoadLocalDone;

                _localizationManager.LoadFromLocalOrDefault();

                // Suspends the coroutine until OnLoadLocalDone clears the flag, so the bootstrap
                // waits here as long as the manager does not raise that event.
                yield return new WaitWhile(delegate { return _isWaitingForsync; });
            }

            _localizationManager.LoadFromServer();

            _progress = 1.0f;
        }

        private void OnLoadLocalDone()
        {
            _isWaitingForsync = false;
        }

        private void OnLoadServerDone(bool isSuccess)
        {
            // isSuccess is not read, so a failed server load also marks the loader done.
            BootstrapLoaderState loaderState = BootstrapLoaderState.GetFromCache(_gameData);
            loaderState.localizationLoaderState.isDone = true;
            loaderState.localizationLoaderState.haveNewData = false;
            _eventManager.Track(665670433, null);
        }

        public float GetProgress()
        {
            return _progress;
        }

        public void ResetProgress()
        {
            _progress = 0.0f;
        }

        private bool                    _isWaitingForsync;
        private float                   _progress;
        private LocalizationManager     _localizationManager;
        private GameData                _gameData;
        private GameEventManager        _eventManager;
    }
}
