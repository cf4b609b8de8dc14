/*
 * Base for components that restyle themselves from the active CardThemeAsset. On Start it
 * registers with the injected event manager and applies the theme once. It then reapplies the
 * theme whenever event 1668810757 arrives, and unregisters on destroy.
 */
using UnityEngine;
using Zenject;
using LanvaTia.App.Core.Event;

public class CardThemeListener : MonoBehaviour, IGameEventHandler
{
    [Inject]
    CardThemeManager _themeManager;
    [Inject]
    GameEventManager _eventManager;

    public CardThemeAsset Theme
    {
        get { return _themeManager.themeAsset; }
    }

    void Start()
    {
        if (_eventManager == null)
        {
            Debug.LogError(" ---- FU ----", gameObject);
            for (Transform curP = transform.parent; curP != null; curP = curP.parent)
            {
                Debug.LogError(curP.name);
            }
            Debug.Break();
        }
        _eventManager.AddListener(this);
        OnStart();
    }

    void OnDestroy()
    {
        _eventManager.RemoveListener(this);
    }

    void IGameEventHandler.HandleEvent(int eventId, object data)
    {
        if (eventId == 1668810757)
        {
            // Unity's overloaded == reports a destroyed component as null, so a listener that was
            // destroyed but is still registered skips the update.
            if (this == null)
            {
                return;
            }

            ChangeTheme();
        }
    }

    public virtual void OnStart()
    {
        ChangeTheme();
    }

    public virtual void ChangeTheme() { }
}
