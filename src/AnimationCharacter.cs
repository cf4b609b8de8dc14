/*
 * Loads a Spine skeleton into the SkeletonGraphic and plays animations on track 0. A one-shot
 * animation plays over the default, and the default resumes, looping, when it completes. The
 * default animation name is used both as the starting loop and as the fallback.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using System;

[RequireComponent(typeof(SkeletonGraphic), typeof(AlphaFollower))]
public class AnimationCharacter : MonoBehaviour {
    SkeletonGraphic _skeletonGraphic;
    public SkeletonGraphic SkeletonGraphic
    {
        get
        {
            if(_skeletonGraphic == null)
                _skeletonGraphic = this.gameObject.GetComponent<SkeletonGraphic>();

            return _skeletonGraphic;
        }
    }

    public string defaultAnimation = "Idle";

    [ContextMenu("LoadAnim")]
    public void LoadAnim(SkeletonDataAsset skeletonDataAsset, Material material = null) {
        SkeletonGraphic.skeletonDataAsset = skeletonDataAsset;

        // With no material given, the first material of the first atlas asset is used.
        if (material == null)
            material = skeletonDataAsset.atlasAssets[0].materials[0];

        SkeletonGraphic.material = material;
        // The skeleton is cleared and reinitialised before any animation is set, so the new data
        // asset takes effect. The default then loops on track 0.
        SkeletonGraphic.Clear();
        SkeletonGraphic.Initialize(true);
        SkeletonGraphic.AnimationState.SetAnimation(0, defaultAnimation, true);
    }

    [ContextMenu("PlayAnimation")]
    public void PlayAnimation(string animName, bool loop = false) {
        if (SkeletonGraphic.SkeletonDataAsset == null) {
            return;
        }

        var animState = SkeletonGraphic.AnimationState.SetAnimation(0, animName, loop);

        // Only non-default animations hook completion, so the looping default never triggers a
        // restart of itself.
        if (!animName.Equals(defaultAnimation)) {
            animState.Complete += OnCompleteAnim;
        }
    }

    private void OnCompleteAnim(Spine.TrackEntry trackEntry) {
        if (!string.IsNullOrEmpty(defaultAnimation)) {
            PlayAnimation(defaultAnimation, true);
        }
        // The handler removes itself from the entry, so each non-default playback falls back to
        // the default at most once.
        trackEntry.Complete -= OnCompleteAnim;
    }
}
