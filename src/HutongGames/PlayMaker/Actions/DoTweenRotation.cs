/*
 * PlayMaker action that rotates the owner GameObject to a target Euler rotation with DOTween and
 * finishes when the tween completes. The target is the rotation vector, optionally offset by
 * another object's current angles; leaving the state kills a running tween.
 */
using UnityEngine;
using DG.Tweening;

namespace HutongGames.PlayMaker.Actions
{
	public class DoTweenRotation : FsmStateAction
	{
		[RequiredField]
		public FsmOwnerDefault gameObject;

		public FsmGameObject transformRotation;
		public FsmVector3 rotation;
		[Tooltip("The time in seconds the animation will take to complete.")]
		public FsmFloat time;
		[Tooltip("The time in seconds the animation will wait before beginning.")]
		public FsmFloat delay;
		public Ease ease = Ease.Linear;

		private Tween tween;

		public override void Reset()
		{
		}

		public override void OnEnter()
		{
			GameObject go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null)
			{
				Finish();
				return;
			}

			// A None rotation counts as zero, so with only transformRotation set the target is
			// that object's angles; for example (0,90,0) plus (0,0,10) gives (0,90,10).
			Vector3 position = rotation.IsNone ? Vector3.zero : rotation.Value;
			if (!transformRotation.IsNone && transformRotation.Value)
			{
				position = transformRotation.Value.transform.eulerAngles + position;
			}

			tween = go.transform
				.DORotate(position, time.IsNone ? 0 : time.Value, RotateMode.Fast)
				.SetDelay(delay.IsNone ? 0f : delay.Value)
				.SetEase(ease)
				.OnComplete(Finish);
		}

		public override void OnExit()
		{
			if (tween != null && tween.IsActive())
			{
				tween.Kill();
			}
			tween = null;
		}
	}
}
