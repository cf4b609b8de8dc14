/*
 * Registers as a game-event listener on Start with injected game data; its handler does nothing
 * for any event.
 */
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using Zenject;
public class PlayerInventoryTracking : UnityEngine.MonoBehaviour, LanvaTia.App.Core.Event.IGameEventHandler {

	#region Setup 
    [Inject] private GameData _gameData;
    [Inject] private GameEventManager _eventManager;

	void Start () {
		_eventManager.AddListener(this);
	}

	public void HandleEvent (int eventId, object data)
	{
	}

    #endregion
}
