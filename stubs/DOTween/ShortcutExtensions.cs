// Stand-in for DG.Tweening shortcut extensions (DOTween): DOMove, DORotate, DOScale, DOFade ... on engine stand-in objects.
using System;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static readonly Func<float, float, float, float> F = (a, b, e) => a + (b - a) * e;
		static readonly Func<Vector3, Vector3, float, Vector3> V3 = Vector3.LerpUnclamped;

		static Vector3 Snap(Vector3 v, bool snap) => snap ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v;
		static float Snap(float v, bool snap) => snap ? Mathf.Round(v) : v;

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			Tweener.Make(t, () => t.position, v => t.position = Snap(v, snapping), endValue, duration, V3);
		public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
			Tweener.Make(t, () => t.position.x, v => { var p = t.position; p.x = Snap(v, snapping); t.position = p; }, endValue, duration, F);
		public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			Tweener.Make(t, () => t.position.y, v => { var p = t.position; p.y = Snap(v, snapping); t.position = p; }, endValue, duration, F);
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			Tweener.Make(t, () => t.localPosition, v => t.localPosition = Snap(v, snapping), endValue, duration, V3);
		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			Tweener.Make(t, () => t.localPosition.y, v => { var p = t.localPosition; p.y = Snap(v, snapping); t.localPosition = p; }, endValue, duration, F);

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, endValue, duration, mode, false);
		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, endValue, duration, mode, true);

		static Tweener Rotate(Transform t, Vector3 endValue, float duration, RotateMode mode, bool local)
		{
			if (mode == RotateMode.LocalAxisAdd || mode == RotateMode.WorldAxisAdd)
			{
				bool onLocalAxis = mode == RotateMode.LocalAxisAdd;
				return Tweener.Make(t, () => local ? t.localRotation : t.rotation, q => { if (local) t.localRotation = q; else t.rotation = q; },
					Quaternion.identity, duration, (s, _, e) => onLocalAxis ? s * Quaternion.Euler(endValue * e) : Quaternion.Euler(endValue * e) * s);
			}
			// Fast: each angle takes the short way round; FastBeyond360: the angles are tweened as given.
			Func<Vector3, Vector3, Vector3> toEnd = null;
			if (mode == RotateMode.Fast)
				toEnd = (s, e) => new Vector3(s.x + Mathf.DeltaAngle(s.x, e.x), s.y + Mathf.DeltaAngle(s.y, e.y), s.z + Mathf.DeltaAngle(s.z, e.z));
			return Tweener.Make(t, () => local ? t.localEulerAngles : t.eulerAngles, v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; },
				endValue, duration, V3, toEnd);
		}

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
			Tweener.Make(t, () => t.localScale, v => t.localScale = v, endValue, duration, V3);
		public static Tweener DOScale(this Transform t, float endValue, float duration) => t.DOScale(new Vector3(endValue, endValue, endValue), duration);

		// Punch and shake swing around the start value with a fading wave and end where they started.
		static float Wave(float e, int vibrato) => Mathf.Sin(e * Mathf.PI * Math.Max(1, vibrato)) * (1f - e);

		/// <summary>
		/// The elasticity argument is ignored in this stub, while DOTween uses it to set how far
		/// the punch swings past the start value.
		/// </summary>
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
			Tweener.Make(t, () => t.localScale, v => t.localScale = v, punch, duration, (s, p, e) => s + p * Wave(e, vibrato));
		/// <summary>
		/// This shake is a fixed sine wave along the given strength on all axes, the same on every
		/// run; DOTween's shake picks random directions and also takes randomness and fade-out
		/// arguments that this stub lacks.
		/// </summary>
		public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10) =>
			Tweener.Make(t, () => t.localRotation, q => t.localRotation = q, Quaternion.identity, duration, (s, _, e) => s * Quaternion.Euler(strength * Wave(e, vibrato)));

		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
			Tweener.Make(t, () => t.anchoredPosition, v => t.anchoredPosition = snapping ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v,
				endValue, duration, Vector2.LerpUnclamped);

		static Tweener Fade(UnityEngine.Object target, DOGetter<Color> get, DOSetter<Color> set, float endValue, float duration) =>
			Tweener.Make(target, () => get().a, a => { var c = get(); c.a = a; set(c); }, endValue, duration, F);

		public static Tweener DOFade(this Graphic g, float endValue, float duration) => Fade(g, () => g.color, c => g.color = c, endValue, duration);
		public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration) => Fade(r, () => r.color, c => r.color = c, endValue, duration);
		public static Tweener DOFade(this Material m, float endValue, float duration) => Fade(m, () => m.color, c => m.color = c, endValue, duration);
		public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
			Tweener.Make(g, () => g.alpha, a => g.alpha = a, endValue, duration, F);
		public static Tweener DOFloat(this Material m, float endValue, string property, float duration) =>
			Tweener.Make(m, () => m.GetFloat(property), v => m.SetFloat(property, v), endValue, duration, F);

		public static int DOKill(this Component target, bool complete = false) => DOTween.ForTarget(target, t => t.Kill(complete));
		public static int DOComplete(this Component target, bool withCallbacks = false) =>
			DOTween.ForTarget(target, t => { if (!withCallbacks) t.onComplete = null; t.DoComplete(); });
	}
}
