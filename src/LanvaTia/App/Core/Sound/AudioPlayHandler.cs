/*
 * Base ScriptableObject for play and stop strategies; both hooks are virtual no-ops, so a subclass
 * overrides only the ones it needs and the others do nothing.
 */
namespace LanvaTia.App.Core.Sound
{
	using System;
	using UnityEngine;

	[Serializable]
	public abstract class AudioPlayHandler : ScriptableObject
	{
		public virtual void handlePlay(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
		}
		public virtual void handleStop(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
		}
	}
}
