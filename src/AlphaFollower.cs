/*
 * Drives the alpha of the SkeletonGraphic from the CanvasGroups above it, in edit mode too. Start
 * collects the parent groups when none are assigned, and each Update multiplies their alphas and
 * writes the squared product into the skeleton colour.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

[RequireComponent(typeof(SkeletonGraphic))]
[ExecuteInEditMode]
public class AlphaFollower : MonoBehaviour {
    protected SkeletonGraphic skeleton;
    public CanvasGroup[] parentGroups;

    public float alpha;

    void Start()
    {
        skeleton = GetComponent<SkeletonGraphic>();
        if (parentGroups == null || parentGroups.Length == 0) {
            parentGroups = GetComponentsInParent<CanvasGroup>();
        }
        Update();
    }

    private void Update()
    {
        Color alphabase = skeleton.color;
        alpha = 1;
        foreach(var group in parentGroups) {
            alpha *= group.alpha;
        }
        // For example, two groups at 0.5 give 0.25, which squares to 0.0625; with no groups the
        // value stays 1.
        alpha = alpha * alpha;           
        alphabase.a = alpha;
        skeleton.color = alphabase;
    }
}
