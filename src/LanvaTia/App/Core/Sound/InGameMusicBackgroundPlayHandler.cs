/*
 * Starts background music from a randomly chosen group of clips. The play hook first decides
 * whether the event applies according to handleType. UnConditional always applies, Scene compares
 * string data with the enter scene name, and Transition looks up the event's context pair in
 * transitionIns. On a match it sets the group's volume, stops the current background music, hands
 * the group's clips to the AudioManager as a playlist and fades in over three seconds; the
 * playable's own clips are not used.
 */
namespace LanvaTia.App.Core.Sound
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	[CreateAssetMenuAttribute(fileName = "InGameMusicBackgroundPlayHandler", menuName = "Audio/In-Game Music Background Play Handler")]
	public class InGameMusicBackgroundPlayHandler : AudioPlayHandler
	{
		[SerializeField]
		private string _sceneEnterName;
		[SerializeField]
		private string _sceneExitName;

		[SerializeField]
        private PlayHandleType handleType;

		[SerializeField]
		private List<MusicGroup> groups = new List<MusicGroup>();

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

			if (isMatchTransition)
			{
				if (groups.Count > 0)
				{
					// Integer Random.Range excludes the upper bound, so with three groups the
					// index is 0, 1 or 2; an empty group list skips the whole block.
					var groupRandomIndex = UnityEngine.Random.Range(0, groups.Count);

					// The clips are copied into a fresh list, so the AudioManager receives a list
					// separate from the serialized group.
					List<AudioClip> playlist = new List<AudioClip>();
					foreach (var clip in groups[groupRandomIndex].clips)
					{
						playlist.Add(clip);
					}

					audioManager.SetMusicVolume(groups[groupRandomIndex].volume);
                    // Stopping first makes the new playlist replace whatever background music was
                    // running.
                    audioManager.StopMusic(AudioClipType.MusicBackground);
					audioManager.PlayMusic(AudioClipType.MusicBackground, playlist);
					// Fade In for first time
					audioManager.FadeIn(AudioClipType.MusicBackground, 3f);
				}
			}
		}

		private void PlayMusic(AudioManager audioManager, List<AudioClip> playlist)
		{

		}

		private bool IsMatchTransition(List<ContextTransitionDefine> transitions, Dictionary<string, string> contextInfos)
		{
			// Both keys must be present. A missing key, or data that is not a string dictionary
			// (null after the as cast), counts as no match. Example:
			// {"old_context":"A","new_context":"B"} matches an entry with oldContext A and
			// newContext B, but not one with A and C.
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

		public override void handleStop(IAudioPlayable playable, AudioManager audioManager, int eventId, object data)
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
		}
	}
}
