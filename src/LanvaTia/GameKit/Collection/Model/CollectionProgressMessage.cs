namespace LanvaTia.GameKit.Collection.Model
{
	/// <summary>
	/// A line a character says about a collection: a Progression message applies from
	/// PercentageComplete (0 to 1) of the slots filled; other types belong to their event.
	/// </summary>
	public class CollectionProgressMessage
	{
		public MessageEventType Type;
		public float PercentageComplete;
		public string Message;
		public string CharacterId;
		public string AnimationName;
	}
}
