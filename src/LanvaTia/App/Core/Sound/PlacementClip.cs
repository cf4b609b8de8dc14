namespace LanvaTia.App.Core.Sound
{
	using System;
	using UnityEngine;

	/// <summary>
	/// The clip played at the end of a match for the player's rank (0 is first).
	/// </summary>
	[Serializable]
	public class PlacementClip
	{
		public int placement;
		public AudioClip clip;
	}
}
