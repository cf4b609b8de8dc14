/*
 * Plays every clip of a sound-effect playable, optionally gated by a list of accepted string
 * payloads. When the playable asks for it, the clip that ends last lowers ambient and background
 * music. Its completion callback fades them back in, so the music stays lowered until the last
 * effect finishes.
 */
namespace LanvaTia.App.Core.Sound
{
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	[CreateAssetMenuAttribute(fileName = "SoundEffectPlayHandler", menuName = "Audio/Default Sound Effect Play Handler")]
	public class SoundEffectPlayHandler : AudioPlayHandler
	{
		[SerializeField]
		private string playCompareDataString;
		[SerializeField]
		private string stopCompareDataString;
		[SerializeField]

		private List<string> playCompareDataStrings;
		
        public override void handlePlay(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
			var stringData = data as string;

			// A null or empty list accepts any data. Otherwise the data must be a string equal to
			// one entry; non-string data becomes null after the cast and matches no non-null
			// entry.
			if(playCompareDataStrings != null && playCompareDataStrings.Count>0)
			{
				
				var result = playCompareDataStrings.Any(str => str == stringData);
				if (!result)
				{
					return;
				}
			}

            var soundPlayable = playable as SoundEffectPlayable;
			var clipInfoLongest = GetLongestClip(playable);
			for (var index = 0; index < playable.audioClipInfos.Count; index++)
			{
				// Only the longest clip lowers the music, so concurrent clips do not stack
				// fade-outs or bring the music back before the last one ends.
				if (clipInfoLongest != null && playable.audioClipInfos[index] == clipInfoLongest && soundPlayable.isFadeBGMusic)
				{
					audioManager.FadeOut(AudioClipType.Ambient, soundPlayable.fadeBGMusicVolumeRate, soundPlayable.startFadeBGMusicTime, null);
					audioManager.FadeOut(AudioClipType.MusicBackground, soundPlayable.fadeBGMusicVolumeRate, soundPlayable.startFadeBGMusicTime, null);
					audioManager.PlaySound(playable.audioClipInfos[index], () =>
					{
						audioManager.FadeIn(AudioClipType.Ambient, soundPlayable.endFadeBGMusicTime);
						audioManager.FadeIn(AudioClipType.MusicBackground, soundPlayable.endFadeBGMusicTime);
					});
				}
				else
				{
					audioManager.PlaySound(playable.audioClipInfos[index], null);
				}
			}
        }
		
        protected virtual AudioClipInfo GetLongestClip(IAudioPlayable playable)
		{
			var maxTime = 0.0f;
			AudioClipInfo longestClipInfo = null;

			foreach(var clipInfo in playable.audioClipInfos)
            {
				// The end time is delay plus clip length. The strict comparison keeps the first of
				// equal clips, and if every total is zero the result is null. Example: delay 0
				// with length 2.0 gives 2.0, and delay 1.5 with length 1.0 gives 2.5, so the
				// second clip is chosen.
				var totalTime = clipInfo.delay + clipInfo.clip.length;
				if(maxTime < totalTime)
                {
					maxTime = totalTime;
					longestClipInfo = clipInfo;
                }
            }
			return longestClipInfo;
		}

		private void OnSoundHasEnded()
		{

		}
	}
}
