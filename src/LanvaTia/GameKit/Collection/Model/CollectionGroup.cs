using System.Collections.Generic;

namespace LanvaTia.GameKit.Collection.Model
{
	/// <summary>
	/// A collection as the manifest defines it. Its trophy is the game item with the same id;
	/// RewardBundle is granted on completion. A Repeatable collection starts again once completed.
	/// </summary>
	public class CollectionGroup
	{
		public string Id;
		public string Name;
		public string Description;
		public CollectionGroupType Type;
		public string RewardBundle;
		public bool Repeatable;
		public List<CollectionItem> Items = new List<CollectionItem>();
		public List<CollectionProgressMessage> Messages = new List<CollectionProgressMessage>();

		public CollectionProgressMessage GetMessageByType(MessageEventType type)
		{
			return Messages.Find(x => x.Type == type);
		}

		public override string ToString()
		{
			string items = string.Empty;
			foreach (CollectionItem item in Items)
			{
				items += string.Format(" {0}x{1}", item.Id, item.Quantity);
			}
			return string.Format("[CollectionGroup: Id={0}, Type={1}, Reward={2}, Repeatable={3}, Items:{4}]", Id, Type, RewardBundle, Repeatable, items);
		}
	}
}
