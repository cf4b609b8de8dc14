/*
 * Holds the ad and star-map event ids. It also builds one map from every event id to a name by
 * reflecting over the listed holder types, once, when the All class is initialized. Enum holders
 * give each member's name, and static classes give their public int constants. Aliases such as
 * eventAppInit therefore compete with the constant they copy.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LanvaTia.App.Core.Event
{
	/// <summary>
	/// Ads and star-map animation events; All.all names every event id defined in these holders.
	/// </summary>
	public static class GameEvent
	{
		public const int SHOWN_ADS = 1500;
		public const int END_ADS = 1501;
		public const int START_CONSTELLATION_NODE_SHOW_ANIM = 1502;
		public const int START_CONSTELLATION_NODE_UNLOCK_ANIM = 1503;
		public const int FINISH_CONSTELLATION_NODE_UNLOCK_ANIM = 1504;
		public const int START_CONSTELLATION_NODE_REWARD_SHOW_ANIM = 1505;

		public static class All
		{
			/// <summary>
			/// Id to name; an id shared by two names keeps the first.
			/// </summary>
			public static readonly Dictionary<int, string> all = Collect(
				typeof(EventId), typeof(EventID), typeof(EventNames), typeof(EventName), typeof(GameEventType),
				typeof(GameEvent), typeof(GameEventName), typeof(GameEventId), typeof(AnalyticEventId),
				typeof(SSAnalyticReportInId), typeof(SSAnalyticReportOutId), typeof(global::Event));

			private static Dictionary<int, string> Collect(params Type[] holders)
			{
				Dictionary<int, string> ids = new Dictionary<int, string>();
				foreach (Type holder in holders)
				{
					// Enum members are not literal int fields, so enums take this separate path
					// and skip the field scan.
					if (holder.IsEnum)
					{
						foreach (object value in Enum.GetValues(holder))
						{
							int id = Convert.ToInt32(value);
							// Holders are scanned in the listed order, so id 1000 keeps a name
							// from EventId rather than EventID's
							// CORE_EVENT_ID_BOOSTRAP_MANIFEST_LOADER_DONE.
							if (!ids.ContainsKey(id))
								ids.Add(id, value.ToString());
						}
						continue;
					}
					foreach (FieldInfo field in holder.GetFields(BindingFlags.Public | BindingFlags.Static))
					{
						// IsLiteral keeps only const fields and skips static readonly ones; the
						// type test drops constants that are not int.
						if (field.IsLiteral && field.FieldType == typeof(int))
						{
							int id = (int)field.GetRawConstantValue();
							if (!ids.ContainsKey(id))
								ids.Add(id, field.Name);
						}
					}
				}
				return ids;
			}
		}
	}
}
