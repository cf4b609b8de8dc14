/*
 * Sound-effect playable with settings the effect handlers read to lower background music during
 * playback: whether to fade, the volume rate, and the fade-out and fade-in times.
 */
namespace LanvaTia.App.Core.Sound
{
    using System;
	using UnityEngine;

    [Serializable]
    public class SoundEffectPlayable : IAudioPlayable
    {
        public bool isFadeBGMusic;
        [Range(0,1)]
        public float fadeBGMusicVolumeRate = 1.0f;
        public float startFadeBGMusicTime = 0.2f;
        public float endFadeBGMusicTime = 0.2f;
    }
}
