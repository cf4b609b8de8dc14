/*
 * Dialog that plays a broken-hearts Spine animation when shown. The show animation runs, then the
 * hide animation, and then the dialog hides itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;

public class BrokenHeartAnimationV2 : BaseDialog
{
    [SerializeField]  private Spine.Unity.SkeletonGraphic _brokenHeartsAnim;
    [SerializeField] private string                       _showAnimationName, _hideAnimationName;
    
    #region Overrides of BaseDialog

    public override void OnShow(params object[] args)
    {
        base.OnShow(args);
        
        StartCoroutine(PlayAnimation());
    }

    #endregion

    protected IEnumerator PlayAnimation()
    {
        // The sequencing lives entirely in the nested callbacks passed to SetAnimation: show, then
        // hide, then Hide(). The coroutine itself finishes immediately.
        _brokenHeartsAnim.AnimationState.SetAnimation(0, _showAnimationName, false, () =>
        {
            _brokenHeartsAnim.AnimationState.SetAnimation(0, _hideAnimationName, false, () =>
            {
                Hide();
            });
        });

        yield break;
    }
}
