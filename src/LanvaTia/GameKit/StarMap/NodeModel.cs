using System.Collections.Generic;

namespace LanvaTia.GameKit.StarMap
{
	/// <summary>
	/// One star of a constellation: its place, its index in the unlock order, the reward bundles it
	/// grants (HiddenReward: granted without a chest animation) and whether it is unlocked.
	/// </summary>
	public class NodeModel
	{
		public float x;
		public float y;
		public int idx;
		public bool IsFinalNode;
		public bool HiddenReward;
		public List<string> rewards = new List<string>();

		/// <summary>
		/// Raised when Unlock changes.
		/// </summary>
		public System.Action<NodeModel> OnChangedUnlock;

		private bool _unlock;

		public bool Unlock
		{
			get { return _unlock; }
			set
			{
				if (_unlock == value)
					return;
				_unlock = value;
				if (OnChangedUnlock != null)
					OnChangedUnlock(this);
			}
		}

		public bool HasReward
		{
			get { return rewards != null && rewards.Count > 0; }
		}
	}
}
