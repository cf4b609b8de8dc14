using System;
using System.Collections.Generic;

namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// The game's event bus: Track hands an event id and its data to every listener at once.
	/// Listeners added during a dispatch get the next event; listeners removed during a dispatch are
	/// not called again; a destroyed component listener is dropped.
	/// </summary>
	public class GameEventManager : AbstractGameSystem
	{
		private readonly List<IGameEventHandler> _listeners = new List<IGameEventHandler>();

		public void AddListener(IGameEventHandler listener)
		{
			if (listener != null && !_listeners.Contains(listener))
				_listeners.Add(listener);
		}

		public void RemoveListener(IGameEventHandler listener)
		{
			_listeners.Remove(listener);
		}

		public void Track(int what, object data = null)
		{
			IGameEventHandler[] listeners = _listeners.ToArray();
			foreach (IGameEventHandler listener in listeners)
			{
				if (!_listeners.Contains(listener))
					continue;
				UnityEngine.Object component = listener as UnityEngine.Object;
				if (!ReferenceEquals(component, null) && component == null)
				{
					_listeners.Remove(listener);
					continue;
				}
				try
				{
					listener.HandleEvent(what, data);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.LogException(e);
				}
			}
		}
	}
}
