/*
 * Global animation settings: one SpeedConfig per GameSpeed, a toast notification time, and the
 * glyphs typed per typing event, default 2.
 */
using System.Collections.Generic;
using LanvaTia.App.Core.Data;

namespace Hearts.Config
{
    [Manifest]
    [DontSave]
    public class AnimationConfig : IGlobalData
    {
        public Dictionary<GameSpeed, SpeedConfig> speedAnim;
        public float TimeToastNotification;
        public int GlyphCountPerTypingEvent = 2;
    }
}
