using UnityEngine;
using Spine.Unity;

/// <summary>
/// An opponent's avatar asset (bundle "ai_avatar", named by OpponentCharacter.assetName): its
/// Spine character.
/// </summary>
public class BundleAI : ScriptableObject
{
    public SkeletonDataAsset skeletonCharacter;
}
