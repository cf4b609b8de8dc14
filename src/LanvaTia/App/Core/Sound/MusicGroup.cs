namespace LanvaTia.App.Core.Sound
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// A playlist of in-game music played at one volume.
	/// </summary>
	[Serializable]
	public class MusicGroup
	{
		public List<AudioClip> clips = new List<AudioClip>();
		[Range(0, 1)]
		public float volume = 1f;
	}
}
