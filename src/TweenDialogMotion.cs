/*
 * Animates a dialog, or the assigned target object in its place, between two configured states for
 * showing and hiding. Prepare snaps position, scale and CanvasGroup alpha to the prepare state.
 * Tween then animates them to the purpose state from wherever they are, so Prepare must run first
 * to get a fixed starting point. ShowMotion and HideMotion start their sequence and call
 * onComplete, if given, when it ends.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class TweenDialogMotion : BaseDialogMotion
{
	[System.Serializable]
	public class TweenArg
	{
		public StateArg prepare;
		public StateArg purpose;
		public float duration;
		public float fadeDuration;
		public Ease easeType = Ease.Linear;

		public void Prepare (GameObject dialog)
		{
			dialog.transform.localPosition = this.prepare.postion;
			dialog.transform.localScale = this.prepare.scale;
			// Without a CanvasGroup, only position and scale are set and alpha is left as is.
			CanvasGroup cg = dialog.GetComponent<CanvasGroup> ();
			if (cg != null) {
				cg.alpha = this.prepare.fade;
			}
		}

		public Sequence Tween (GameObject dialog)
		{
			Sequence seq = DOTween.Sequence ();
			// Position and scale are tweened together toward the purpose state.
			seq.Append (dialog.transform.DOScale (this.purpose.scale, duration).SetEase (easeType));
			seq.Join (dialog.transform.DOLocalMove (this.purpose.postion, duration).SetEase (easeType));
			CanvasGroup cg = dialog.GetComponent<CanvasGroup> ();
			if (cg != null) {
				// The fade has its own duration, and the sequence lasts as long as its longest
				// joined tween: with duration 0.3 and fadeDuration 0.5, onComplete fires after 0.5
				// seconds.
				seq.Join (cg.DOFade (purpose.fade, fadeDuration));
			}
			return seq;
		}

	}
	[System.Serializable]
	public class StateArg
	{
		public Vector3 postion = Vector3.zero;
		public Vector3 scale = Vector3.one;
		[Range (0, 1)]
		public float fade = 1;
	}
	public GameObject target;
	[SerializeField]
	protected TweenArg _show;
	[SerializeField]
	protected TweenArg _hide;

	public override void PrepareShow (BaseDialog dialog)
	{
		if (this.target != null) {
			_show.Prepare (this.target);
		} else {
			_show.Prepare (dialog.gameObject);
		}
	}

	public override void PrepareHide (BaseDialog dialog)
	{
		if (this.target != null) {
			_hide.Prepare (this.target);
		} else {
			_hide.Prepare (dialog.gameObject);
		}
	}

	public override void ShowMotion (BaseDialog dialog, Action onComplete = null)
	{
		Tween seq;
		if (this.target != null) {
			seq = _show.Tween (this.target);
		} else {
			seq = _show.Tween (dialog.gameObject);
		}
		seq.OnComplete (() => {
			if (onComplete != null)
				onComplete ();
		});
	}

	public override void HideMotion (BaseDialog dialog, Action onComplete = null)
	{
		Tween seq;
		if (this.target != null) {
			seq = _hide.Tween (this.target);
		} else {
			seq = _hide.Tween (dialog.gameObject);
		}
		seq.OnComplete (() => {
			if (onComplete != null)
				onComplete ();
		});
	}
}
