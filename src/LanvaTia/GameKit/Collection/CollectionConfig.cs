/*
 * Global data holding the collection definitions that CollectionManager reloads into its database
 * on each profile load.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;
using LanvaTia.GameKit.Collection.Model;

namespace LanvaTia.GameKit.Collection
{
	[Manifest]
	[DontSave]
	public class CollectionConfig : IGlobalData
	{
		public List<CollectionGroup> collection = new List<CollectionGroup>();
	}
}
