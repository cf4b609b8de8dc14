/*
 * Assigns each tracked object a TypeIdentifier holding its runtime type and a running number,
 * tracking objects through WeakReference so they can still be collected. Looking up an object
 * scans the tracked list, drops dead entries, and returns the existing identifier for the same
 * instance, or else registers a new one.
 */
using System;
using System.Collections.Generic;


namespace LanvaTia.Console
{
	public class TypeIdentifierHandler
	{
		private List<WeakReference> _trackedRefs;
		
		private Dictionary<WeakReference, TypeIdentifier> _refToId;
		
		/// <summary>
		/// Only increases, so ids start at 1 and are never reused after an entry is cleared.
		/// </summary>
		private int typeCounter;
		
		public TypeIdentifierHandler()
		{
			_trackedRefs = new List<WeakReference>();
			_refToId = new Dictionary<WeakReference, TypeIdentifier>();
			typeCounter = 0;
		}
		
		public TypeIdentifier ObtainReferenceID(object objRef)
		{
			for(int i = 0; i < _trackedRefs.Count; ++i)
			{
				if(_trackedRefs[i].IsAlive)
				{
					if(_trackedRefs[i].Target == objRef)
					{
						return ObtainReferenceID(_trackedRefs[i]);
					}
				}
				else
				{
					// Removing an entry shifts the list, so the loop index steps back to check
					// the entry that moved into the removed one's place.
					ClearReference(_trackedRefs[i]);
					--i;
				}
			}
			return ObtainReferenceID(new WeakReference(objRef));
		}
		
		public TypeIdentifier ObtainReferenceID(WeakReference weakRef)
		{
			if(_refToId.ContainsKey(weakRef))
			{
				return _refToId[weakRef];
			}
			
			// A dead reference, such as one made for null, gets no id, and the method returns
			// null.
			if(weakRef.IsAlive)
			{
				++typeCounter;
				
				Type type = weakRef.Target.GetType();
				
				TypeIdentifier id = new TypeIdentifier(type, typeCounter);
				
				_trackedRefs.Add(weakRef);
				_refToId.Add(weakRef, id);
				
				return id;
			}
			return null;
		}
		
		public bool ClearReference(WeakReference reference)
		{
			if(_refToId.ContainsKey(reference))
			{
				_trackedRefs.Remove(reference);
				_refToId.Remove(reference);
				return true;
			}
			return false;
		}
	}
}
