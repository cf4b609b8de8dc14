using System;
using System.Collections.Generic;
using TinyJSON;

namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// Base of GlobalData and ProfileData: sections are handed out by type, and a section that was
	/// not loaded from a save starts as a copy of the manifest prototype stored under its type name.
	/// </summary>
	public abstract class AbstractData<T>
	{
		// Shared with GameData, so prototypes added later are seen; never encoded.
		[Exclude, NonSerialized]
		private Dictionary<string, Variant> _prototypes;

		internal void UsePrototypes(Dictionary<string, Variant> prototypes)
		{
			_prototypes = prototypes;
		}

		public abstract X GetData<X>();

		public abstract void ClearDefaultData();

		/// <summary>
		/// A fresh copy of the prototype keyed by typeof(X).Name, or null when there is none.
		/// </summary>
		protected X GetPrototypeData<X>()
		{
			Variant prototype;
			if (_prototypes == null || !_prototypes.TryGetValue(typeof(X).Name, out prototype) || ReferenceEquals(prototype, null))
				return default(X);
			try
			{
				return prototype.Make<X>();
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("GameData: prototype " + typeof(X).Name + " could not be read: " + e.Message);
				return default(X);
			}
		}
	}
}
