/*
 * Plays a result clip chosen by the player's placement when the configured scene event arrives. It
 * reads the current mode and its result from the injected MatchManager and picks the first
 * placementClips entry whose placement equals the rank. If the playable asks for it, it lowers
 * ambient and background music while the clip plays and fades them back in from the clip's
 * completion callback.
 */
namespace LanvaTia.App.Core.Sound
{
	using System.Collections.Generic;
	using UnityEngine;
	using LanvaTia.GameKit.Match;
	using Zenject;

	[CreateAssetMenuAttribute(fileName = "EndOfMatch_SoundPlayHandler", menuName = "Audio/End Of Match Play Handler")]
	public class EndOfMatchSoundPlayHandler : AudioPlayHandler
	{
		[Inject]
		private MatchManager _matchManager;

		[SerializeField]
		private string _sceneName;

		[SerializeField]
		private List<PlacementClip> placementClips;

		public override void handlePlay(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
			// Only non-empty string data equal to the configured scene name triggers playback; any
			// other payload is ignored.
			if (data is string strEventData && !string.IsNullOrEmpty(strEventData) && _sceneName == strEventData)
			{
				var matchModePlay = _matchManager.GetCurrentPlayingMode;
				if (matchModePlay != null)
				{
					// Check rank of the player
					var modeData = _matchManager.GetMatchResult(matchModePlay.ModeId);
					foreach (var placementClip in this.placementClips)
					{
						// The rank of the first PlayerResult entry is compared. The loop stops at
						// the first matching placement even when that entry's clip is null, so
						// later entries with the same placement never play.
						if (placementClip.placement == modeData.PlayerResult[0].Rank)
						{
							if(placementClip.clip != null)
							{
								var soundPlayable = playable as SoundEffectPlayable;
								if (soundPlayable.isFadeBGMusic)
								{
									audioManager.FadeOut(AudioClipType.Ambient, soundPlayable.fadeBGMusicVolumeRate, soundPlayable.startFadeBGMusicTime, null);
									audioManager.FadeOut(AudioClipType.MusicBackground, soundPlayable.fadeBGMusicVolumeRate, soundPlayable.startFadeBGMusicTime, null);
									audioManager.PlaySound(placementClip.clip, () =>
									{
										audioManager.FadeIn(AudioClipType.Ambient, soundPlayable.endFadeBGMusicTime);
										audioManager.FadeIn(AudioClipType.MusicBackground, soundPlayable.endFadeBGMusicTime);
									});
								}
								else
								{
									audioManager.PlaySound(placementClip.clip, null);
								}
							}
							break;
						}
					}
				}
			}
		}
	}
}
