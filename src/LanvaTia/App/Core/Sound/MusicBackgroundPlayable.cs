/*
 * A playable entry for background music that adds a MusicBackgroundType to the shared playable
 * fields.
 */
namespace LanvaTia.App.Core.Sound
{
    using System;
    [Serializable]
    public class MusicBackgroundPlayable : IAudioPlayable
    {
        public MusicBackgroundType musicBackgroundType;
    }
}
