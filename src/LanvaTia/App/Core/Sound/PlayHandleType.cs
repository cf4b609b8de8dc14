using System;

namespace LanvaTia.App.Core.Sound
{
	/// <summary>
	/// Play handle type.
	/// IMPORTANT : the order of enum is synchronus with Static Config file
	/// as SoundEffectAttr.m_ePlayHandleType
	/// !! DONT MODIFY THE ORDER OF ENUM WITHOUT SYNC WITH STATIC CONFIG FILE
	/// </summary>
	[Serializable]
	public enum PlayHandleType
	{
		/// <summary>
		/// Values follow order: Event 0, Scene 1, Transition 2; Unity serializes enums by these
		/// numbers.
		/// </summary>
		Event,
		Scene,
		Transition,
		UnConditional = Event
	}
}
