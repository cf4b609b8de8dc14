/*
 * Turns all clips of the playable into one background playlist and plays it with a short fade-in.
 * Stop fades the music out over half a second and then stops it. Neither the event id nor the data
 * is checked.
 */
namespace LanvaTia.App.Core.Sound
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[CreateAssetMenuAttribute(fileName = "MusicBackgroundRandomPlayHandler", menuName = "Audio/Music Background Random Play Handler")]
	public class MusicBackgroundRandomPlayHandler : AudioPlayHandler
	{
		public override void handlePlay(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
			List<AudioClip> playlist = new List<AudioClip>();
			foreach(var clip in playable.audioClipInfos)
			{
                playlist.Add(clip.clip);
				// SetMusicVolume runs once per clip, so the last entry's volume wins: volumes 0.8
				// then 0.5 leave the music at 0.5.
				audioManager.SetMusicVolume(clip.volume);
			}

			audioManager.PlayMusic(AudioClipType.MusicBackground, playlist);
			// Fade In for first time
			audioManager.FadeIn(AudioClipType.MusicBackground, 0.5f);
		}

		public override void handleStop(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
			audioManager.FadeOut(AudioClipType.MusicBackground, 0, 0.5f, () => audioManager.StopMusic(AudioClipType.MusicBackground));
		}
	}
}
