/*
 * Plays and stops a single background track described by the first clip info of the playable. Both
 * hooks decide whether the event applies from handleType. UnConditional always applies, Scene
 * compares string data with the enter or exit scene name, and Transition looks up the event's
 * context pair in transitionIns or transitionOuts. Play skips a track that is already running,
 * optionally fades out the old one first, then sets the volume, starts the clip and optionally
 * fades in. Stop optionally fades before stopping.
 */
namespace LanvaTia.App.Core.Sound
{
	using System.Collections.Generic;
	using UnityEngine;

	[CreateAssetMenuAttribute(fileName = "MusicBackgroundPlayHandler", menuName = "Audio/Default Music Background Play Handler")]
	public class MusicBackgroundPlayHandler : AudioPlayHandler
	{
		[SerializeField]
		private string _sceneEnterName;
		[SerializeField]
		private string _sceneExitName;
		[SerializeField]
		private PlayHandleType handleType;

		[SerializeField]
		private List<ContextTransitionDefine> transitionIns = new List<ContextTransitionDefine>();
		[SerializeField]
		private List<ContextTransitionDefine> transitionOuts = new List<ContextTransitionDefine>();

		public override void handlePlay(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
			var isMatchTransition = false;
			if (handleType == PlayHandleType.UnConditional)
				isMatchTransition = true;
			else if (handleType == PlayHandleType.Scene)
			{
				var strEventData = data as string;
				isMatchTransition = _sceneEnterName == strEventData;
			}
			else if (handleType == PlayHandleType.Transition)
			{
				var contextInfos = data as Dictionary<string, string>;
				isMatchTransition = IsMatchTransition(transitionIns, contextInfos);
			}

			// Only audioClipInfos[0] is used and further entries are ignored; an empty list makes
			// the call a no-op.
			if (isMatchTransition && playable.audioClipInfos.Count > 0)
			{
				var playingClip = audioManager.GetCurrentMusicClip(playable.audioClipInfos[0].type);
				// Returning when the same clip is already playing on this type keeps a repeated
				// event from restarting the track.
				if(playingClip != null && playingClip == playable.audioClipInfos[0].clip)
				{
					return;
				}

				var audioClipInfo = playable.audioClipInfos[0];
				if (audioClipInfo.isEndFade)
				{
                    // With isEndFade the new track starts only in the FadeOut callback, after the
                    // old music has faded over endFadeTime and been stopped. Otherwise it starts
                    // at once without a fade-out.
                    audioManager.FadeOut(audioClipInfo.type, 0, audioClipInfo.endFadeTime, () => {
                        audioManager.StopMusic(AudioClipType.MusicBackground);
						PlayMusic(audioManager, audioClipInfo);
					});
				}
				else
				{
					PlayMusic(audioManager, audioClipInfo);
				}
			}
		}

		private bool IsMatchTransition(List<ContextTransitionDefine> transitions, Dictionary<string, string> contextInfos)
        {
			// The event matches when any configured transition equals both the old_context and the
			// new_context value. Data without both keys, or data that is not a string dictionary,
			// never matches.
			if (contextInfos != null && contextInfos.ContainsKey("old_context") && contextInfos.ContainsKey("new_context"))
			{
				foreach (var transition in transitions)
				{
					if (transition.oldContext == contextInfos["old_context"] && transition.newContext == contextInfos["new_context"])
					{
						return true;
					}
				}
			}
            return false;
        }

        private void PlayMusic(AudioManager audioManager, AudioClipInfo audioClipInfo)
        {
            // The volume is set before PlayMusic so the clip starts at its configured level;
            // FadeIn over startFadeTime is applied only when isStartFade is set.
            audioManager.SetMusicVolume(audioClipInfo.volume);
            audioManager.PlayMusic(audioClipInfo.type, audioClipInfo.clip, audioClipInfo.isLoop);
            if (audioClipInfo.isStartFade)
            {
                audioManager.FadeIn(audioClipInfo.type, audioClipInfo.startFadeTime);
            }
        }

		public override void handleStop(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
		{
            var isMatchTransition = false;
            if (handleType == PlayHandleType.UnConditional)
                isMatchTransition = true;
            else if (handleType == PlayHandleType.Scene)
            {
                var strEventData = data as string;
                // Stop uses the exit scene name and transitionOuts, so one handler can start music
                // on one scene or transition and stop it on another.
                isMatchTransition = _sceneExitName == strEventData;
            }
            else if (handleType == PlayHandleType.Transition)
            {
                var contextInfos = data as Dictionary<string, string>;
                isMatchTransition = IsMatchTransition(transitionOuts, contextInfos);
            }

			if (isMatchTransition && playable.audioClipInfos.Count > 0)
			{
				var audioClipInfo = playable.audioClipInfos[0];
				if (audioClipInfo.isEndFade)
				{
					// With isEndFade the stop waits for the fade callback; otherwise the track
					// stops immediately.
					audioManager.FadeOut(audioClipInfo.type, 0, audioClipInfo.endFadeTime, () => {
						audioManager.StopMusic(audioClipInfo.type);
					});
				}
				else
				{
					audioManager.StopMusic(audioClipInfo.type);
				}
			}
		}
	}
}
