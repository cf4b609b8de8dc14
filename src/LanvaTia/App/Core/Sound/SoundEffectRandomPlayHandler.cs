/*
 * Plays one randomly chosen clip of the playable per event; an empty list or a null clip plays
 * nothing, and stop keeps the base no-op.
 */
namespace LanvaTia.App.Core.Sound
{
	using System;
	using UnityEngine;

	[CreateAssetMenuAttribute(fileName = "SoundEffectRandomPlayHandler", menuName = "Audio/Sound Effect Random Play Handler")]
	public class SoundEffectRandomPlayHandler : AudioPlayHandler
	{
		public override void handlePlay(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
			if(playable.audioClipInfos.Count > 0)
			{
				// Integer Random.Range excludes the upper bound, so every entry from 0 to Count
				// minus 1 can be picked.
				int index = UnityEngine.Random.Range(0, playable.audioClipInfos.Count);
				if (playable.audioClipInfos[index].clip != null)
				{
					audioManager.PlaySound(playable.audioClipInfos[index].clip, null);
				}
            }
        }
	}
}
