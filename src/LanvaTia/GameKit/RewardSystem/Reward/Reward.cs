using TinyJSON;
using UnityEngine;

namespace LanvaTia.GameKit.RewardSystem.Reward
{
	/// <summary>
	/// One item a tier can give: its weight and quantity range. The quantity last drawn (or forced) is
	/// kept on the reward and read back with GetItemQuantity(true).
	/// </summary>
	public class Reward : IReward
	{
		[Include] public string rewardId;
		[Include] float probability = 1.0f;
		[Include] long minQuantity = 1;
		[Include] long maxQuantity = 1;
		[Include] bool active = true;

		long _quantity;

		public string RewardId
		{
			get { return rewardId; }
			set { rewardId = value; }
		}

		public float Probability
		{
			get { return probability; }
		}

		public long MinQuantity
		{
			get { return minQuantity; }
		}

		public long MaxQuantity
		{
			get { return maxQuantity; }
		}

		public bool Active
		{
			get { return active; }
			set { active = value; }
		}

		/// <summary>
		/// False draws a new quantity between MinQuantity and MaxQuantity (inclusive); true returns
		/// the one last drawn or forced.
		/// </summary>
		public long GetItemQuantity(bool lastQuantity = false)
		{
			if (!lastQuantity)
			{
				_quantity = minQuantity + (long)Random.Range(0, (int)(maxQuantity - minQuantity) + 1);
			}
			return _quantity;
		}

		public void ForceSetItemQuantity(long quantity)
		{
			_quantity = quantity;
		}

		/// <summary>
		/// A copy with its own quantity, for one grant.
		/// </summary>
		public Reward Copy()
		{
			return (Reward)MemberwiseClone();
		}
	}
}
