using System.Collections.Generic;
using LanvaTia.App.Core.Data;

namespace LanvaTia.GameKit.InventoryManagement
{
	/// <summary>
	/// Manifest section: the items a new player starts with, in named groups.
	/// </summary>
	[Manifest]
	[DontSave]
	public class DefaultInventory : IGlobalData
	{
		public Dictionary<string, List<DefaultInventoryItem>> data = new Dictionary<string, List<DefaultInventoryItem>>();
	}
}
