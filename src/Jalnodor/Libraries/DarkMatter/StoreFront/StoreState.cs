using System;
using System.Collections.Generic;
using Jalnodor.Libraries.DarkMatter.Chronos;
using TinyJSON;


namespace Jalnodor.Libraries.DarkMatter.StoreFront
{
	/// <summary>
	/// StoreState Stores the items for a particular state of a store.  It also defines if the state has a timer, and that data is stored.
	/// </summary>
	/// <typeparam name="TStoreFrontItem">The serializable type that represents the data that defines the item in the state.</typeparam> 
	public class StoreState<TStoreFrontItem> where TStoreFrontItem : BaseStoreStateProduct, new()
	{
		#region Public Properties
		public List<TStoreFrontItem> products = new List<TStoreFrontItem>();
		public Dictionary<string, object> metadata;

		/// <summary>
		/// Determines if this state has any sale products.
		/// This is set when the data is serialized
		/// </summary>
		public bool hasSaleItems { get; protected set; }

		public TimeSequence chronosTimer { get; set; }
		
		public bool hasChronosTimer { get { return (chronosTimer != null); } }
		
		/// <summary>
		/// Without a timer this is false, whatever the current time.
		/// </summary>
		public bool isTimerActive { get { return (hasChronosTimer ? chronosTimer.IsActive(ChronosManager.currentTime) : false); } }
		#endregion
		
		#region Serializer Post Decode Hook
		/// <summary>
		/// OnParseComplete is called after the JSON data is serialized.  
		/// This is used to set the hasSaleItems property, based on the data in the products array
		/// </summary>
		[AfterDecode]
		protected void OnParseComplete()
		{
			for (int index = 0; index < products.Count; index++)
			{
				if ( products[index].hasSaleProduct )
				{
					hasSaleItems = true;
					break;
				}
			}
		}
		#endregion
		
		#region Public Methods
		public TValue GetMetadataValue<TValue>(string key, TValue defaultValue)
		{
			// Returns the default if the manifest state had no metadata object.
			if ( metadata != null && metadata.ContainsKey(key) )
			{
				// The cast throws when the stored type differs, for example a JSON number decoded
				// as long but read as int.
				return (TValue)metadata[key];
			}
			return defaultValue;
		}

		/// <summary>
		/// Gives the time left in the state in Chronos time units, and 0 when the state has no
		/// timer.
		/// </summary>
		public long TimeRemainingInState()
		{
			if ( hasChronosTimer )
			{
				return Convert.ToInt64(chronosTimer.endTime(ChronosManager.currentTime) - ChronosManager.currentTime);
			}
			return 0;
		}
		#endregion
	}
}
