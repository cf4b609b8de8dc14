using System;
using UnityEngine;

namespace Jalnodor.Libraries.DarkMatter.Nucleus
{
	/// <summary>
	/// Class that allows you to send out occurrences once, or queue callbacks to happen when it is called (e.g. Prerolls, Content Availiable).
	/// </summary>
	public class Occurrence
	{
		/// <summary>
		/// One-shot event. Invoke fires the listeners only on the first call, until Reset is
		/// called.
		/// </summary>
		protected bool _triggered;
		protected bool _clearListenersOnTriggered;

		public Occurrence( bool clearListenersOnTriggered = true )
		{
			_clearListenersOnTriggered = clearListenersOnTriggered;
		}

		/// <summary>
		/// Invokes listeners if it has not occurred before.
		/// </summary>
		public void Invoke()
		{
			if( _triggered ) { return; }

			// The flag is set before the listeners run, so a listener that calls Invoke again does
			// nothing.
			_triggered = true;
			if( _callback != null )
			{
				_callback();
				// Once cleared, the listeners are gone for good. After Reset, they must be added
				// again to fire.
				if( _clearListenersOnTriggered )
				{
					_callback = null;
				}
			}
		}

		/// <summary>
		/// Adds a listener to be invoked when this occurrence was triggered.
		/// </summary>
		/// <param name="listener">Listener.</param>
		public void AddListener( Action listener, bool fireImmediatlyIfTriggered = true )
		{
			// The listener is registered even when it fires at once. If it is not cleared, it runs
			// again on a later Invoke after Reset.
			_callback += listener;
			
			if( _triggered && fireImmediatlyIfTriggered )
			{
				listener();
			}
		}
		
		/// <summary>
		/// Removes a listener from the occurence delegates.
		/// </summary>
		/// <param name="listener">Listener.</param>
		public void RemoveListener( Action listener )
		{
			_callback -= listener;
		}

		// If true, then this occurence has been invoked
		public bool wasTriggered { get { return _triggered; } }

		/// <summary>
		/// If called, it resets this occurence so Invoke can be called again.
		/// </summary>
		public void Reset()
		{
			// Keeps whatever listeners remain.
			_triggered = false;
		}

		// Callback for Occurrence that triggers when invoked.
		protected event Action _callback;

		public static implicit operator bool( Occurrence oc )
		{
			// Allows testing an Occurrence as a bool. A null reference throws here.
			return oc._triggered;
		}
	}
}
