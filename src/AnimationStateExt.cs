using System;
using Spine;

/// <summary>
/// Spine helper: set an animation and be told when it completes.
/// </summary>
public static class AnimationStateExt
{
    public static TrackEntry SetAnimation(this AnimationState state, int trackIndex, string animationName, bool loop, Action onComplete)
    {
        TrackEntry entry = state.SetAnimation(trackIndex, animationName, loop);
        entry.Complete += (trackEntry) => onComplete();
        return entry;
    }
}
