/*
 * Holds inspector references to a Spine skeleton animation and a particle system.
 */
using UnityEngine;
using Spine.Unity;

public class FindSpineShader : MonoBehaviour {

    [SerializeField] private SkeletonAnimation _skeletonAnimation;
    [SerializeField] private ParticleSystem _particleSystem;

    void Start () {
    }

}
