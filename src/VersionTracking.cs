/*
 * Clears the first-launch state once booting has finished. Each of the three config and
 * localization load events triggers a check of the cached bootstrap state. When the asset,
 * manifest and localization loaders all report done, it calls OverrideFirstLaunch, so whichever
 * load finishes last triggers it.
 */
using UnityEngine;
using Zenject;
using LanvaTia.App.Core.Event;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Bootstrapping;

public class VersionTracking : MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler {

    [Inject] private GameEventManager _eventManager;
    [Inject] private GameData _gameData;

    void Start()
    {
        _eventManager.AddListener(this);
    }

    public void HandleEvent(int eventId, object data)
    {
        switch (eventId)
        {
            case EventId.LOAD_GAME_CONFIG:
            case EventId.LOAD_GAME_CONFIG_LOCAL:
            case EventId.LOAD_LOCALIZE_CONFIG:
                CheckBootComplete();
            break;
        }
    }

    private void CheckBootComplete()
    {
        BootstrapLoaderState bootstrapState = _gameData.MemCached.Get<BootstrapLoaderState>("BootstrapLoaderState", false);
        // Nothing happens until the bootstrap state is in the memory cache.
        if (bootstrapState == null)
            return;
        bool isLaunchComplete = bootstrapState.assetLoaderState.isDone 
                                && bootstrapState.manifestLoaderState.isDone 
                                && bootstrapState.localizationLoaderState.isDone;
        if(isLaunchComplete)
        {
            BootstrapLoaderState.OverrideFirstLaunch();
        }
       
    }
}
