/*
 * PlayMaker action that tweens the owner's position with DOTween and finishes only when the tween
 * completes. The target is the position value alone, or that value added as an offset to another
 * object's position. Leaving the state early kills the tween.
 */
using DG.Tweening;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    public class DoTweenMove : FsmStateAction
    {
        [RequiredField]
        public FsmOwnerDefault gameObject;

        [Tooltip("Move To a transform position.")]
        public FsmGameObject transformPosition;
        public FsmVector3 position;

        [Tooltip("The time in seconds the animation will take to complete.")]
        public FsmFloat time;

        [Tooltip("The time in seconds the animation will wait before beginning.")]
        public FsmFloat delay;

        public Ease ease = Ease.Linear;

        private Tweener tween;

        public override void Reset()
        {           
            
        }

        public override void OnEnter()
        {
            var go = Fsm.GetOwnerDefaultTarget(gameObject);
            if (go == null)
            {
                Finish();
                return;
            }

            // Example: a transform object at (1,0,0) with position (0,2,0) gives a target of
            // (1,2,0); with neither set, the target is the origin.
            Vector3 posValue = position.IsNone ? Vector3.zero : position.Value;
            if (transformPosition.IsNone == false && transformPosition.Value)
            {
                posValue = transformPosition.Value.transform.position + posValue;
            }

            // A missing time or delay means 0 seconds; Finish is registered as the completion
            // callback.
            tween = go.transform.DOMove(posValue, time.IsNone ? 0.0f : time.Value)
                .SetDelay(delay.IsNone ? 0.0f : delay.Value)
                .SetEase(ease).OnComplete(Finish);
        }

        public override void OnExit()
        {
            // DOTween's Kill does not complete the tween by default, so Finish is not called when
            // the state exits first.
            if (tween != null && tween.IsActive())
            {
                tween.Kill();
            }
            tween = null;
        }
    }
}
