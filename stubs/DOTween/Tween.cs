// Stand-in for DG.Tweening (DOTween): tweens, sequences and their settings, run on the engine stand-in's player loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum LoopType { Restart, Yoyo, Incremental }
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

	// The timeline of a tween is [0, delay + duration * loops]; the delay is played once, before the first loop.
	public abstract class Tween
	{
		internal float delay, duration, position, overshoot = float.NaN;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete, onUpdate;
		internal Sequence parent;
		internal UnityEngine.Object target;
		internal bool hasTarget, playing = true, started, complete, killed;

		internal int LoopCount => loops < 0 ? (parent != null ? 1 : -1) : Math.Max(loops, 1);
		internal float Full => LoopCount < 0 ? float.PositiveInfinity : delay + duration * LoopCount;
		internal bool TargetGone => hasTarget && target == null;

		internal virtual void Startup() { }
		// t: the raw fraction [0, 1] inside the given loop.
		internal abstract void Apply(float t, int loop);
		internal abstract void Rewind();

		internal void Update(float dt)
		{
			if (!playing || complete || killed) return;
			if (TargetGone) { killed = true; return; }
			SetPosition(position + dt);
		}

		internal void SetPosition(float p)
		{
			float full = Full;
			if (p > full) p = full;
			if (p < 0) p = 0;
			position = p;
			if (!started)
			{
				if (p < delay) return;
				started = true;
				Startup();
			}
			float q = Math.Max(0f, p - delay);
			int loop = 0;
			float t = 1f;
			if (p >= full) loop = LoopCount - 1;
			else if (duration > 0)
			{
				loop = (int)(q / duration);
				t = (q - loop * duration) / duration;
			}
			Apply(t, loop);
			if (killed) return;
			onUpdate?.Invoke();
			if (p >= full)
			{
				if (complete) return;
				complete = true;
				onComplete?.Invoke();
				// A finished root tween is always killed here; DOTween kills it only while
				// autoKill is on, which is the default there and can be turned off with
				// SetAutoKill, absent from this stub.
				if (parent == null) killed = true;
			}
			else complete = false;
		}

		internal void DoComplete()
		{
			if (killed || LoopCount < 0) return;
			SetPosition(Full);
		}
	}

	public class Tweener : Tween
	{
		internal Action startup;
		internal Action<float> apply;

		internal override void Startup() => startup?.Invoke();

		internal override void Apply(float t, int loop)
		{
			if (TargetGone) return;
			if (loopType == LoopType.Yoyo && (loop & 1) == 1) t = 1f - t;
			float e = Easing.Evaluate(ease, t, overshoot);
			if (loopType == LoopType.Incremental) e += loop;
			apply(e);
		}

		internal override void Rewind()
		{
			if (started && !TargetGone) apply(0f);
			position = -1f;
			complete = false;
		}

		// e: the eased progress (past 1 for incremental loops, outside [0, 1] for back/elastic curves).
		internal static Tweener Make<T>(UnityEngine.Object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> toEnd = null)
		{
			var tw = new Tweener { duration = duration, target = target, hasTarget = (object)target != null };
			T start = default, end = endValue;
			tw.startup = () => { start = getter(); if (toEnd != null) end = toEnd(start, endValue); };
			tw.apply = e => setter(lerp(start, end, e));
			DOTween.Add(tw);
			return tw;
		}
	}

	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float time;
			public Tween tween;
			public TweenCallback callback;
		}

		const float Epsilon = 1e-5f;
		readonly List<Item> items = new List<Item>();
		float lastStart, seqTime = -1f;
		int curLoop = -1;

		internal Sequence() { ease = Ease.Linear; }

		public Sequence Append(Tween t) => Insert(duration, t);
		public Sequence Join(Tween t) => Insert(lastStart, t);
		public Sequence Insert(float atPosition, Tween t)
		{
			if (t == null || t.killed || t.parent != null || t == this) return this;
			t.parent = this;
			items.Add(new Item { time = atPosition, tween = t });
			lastStart = atPosition;
			duration = Math.Max(duration, atPosition + t.Full);
			return this;
		}
		public Sequence AppendInterval(float interval)
		{
			lastStart = duration;
			duration += interval;
			return this;
		}
		public Sequence AppendCallback(TweenCallback callback)
		{
			if (callback != null) items.Add(new Item { time = duration, callback = callback });
			lastStart = duration;
			return this;
		}

		bool Backward(int loop) => loopType == LoopType.Yoyo && (loop & 1) == 1;

		internal override void Apply(float t, int loop)
		{
			float e = Easing.Evaluate(ease, t, overshoot) * duration;
			if (loop != curLoop)
			{
				if (curLoop >= 0)
				{
					Drive(Backward(curLoop) ? 0f : duration);
					if (killed) return;
					if (loopType != LoopType.Yoyo) RewindItems();
				}
				curLoop = loop;
			}
			Drive(Backward(loop) ? duration - e : e);
		}

		internal override void Rewind()
		{
			RewindItems();
			position = -1f;
			complete = false;
		}

		void RewindItems()
		{
			for (int i = items.Count - 1; i >= 0; i--)
				items[i].tween?.Rewind();
			seqTime = -1f;
			curLoop = -1;
		}

		// Moves the sequence's own timeline to time; callbacks fire only when passed going forward.
		void Drive(float time)
		{
			bool forward = time >= seqTime;
			for (int i = 0; i < items.Count; i++)
			{
				var it = items[i];
				if (it.callback != null)
				{
					if (forward && it.time > seqTime + Epsilon && it.time <= time + Epsilon)
					{
						it.callback();
						if (killed) return;
					}
					continue;
				}
				var c = it.tween;
				if (c.killed) continue;
				// Times are sums of floats: a hair's difference counts as the same instant.
				float cp = time - it.time, full = c.Full;
				if (cp > -Epsilon && cp < 0) cp = 0;
				if (cp > full - Epsilon) cp = full;
				if (forward ? cp < 0 : !c.started) continue;
				cp = Math.Max(cp, 0f);
				if (c.started && cp == c.position) continue;
				c.SetPosition(cp);
				if (killed) return;
			}
			seqTime = time;
		}
	}

	public static class DOTween
	{
		static readonly List<Tween> active = new List<Tween>();
		static Runner runner;

		public static Sequence Sequence()
		{
			var s = new Sequence();
			Add(s);
			return s;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			Tweener.Make(null, getter, setter, endValue, duration, (a, b, e) => a + (b - a) * e);
		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
			Tweener.Make(null, getter, setter, endValue, duration, Lerp);

		internal static Color Lerp(Color a, Color b, float e) =>
			new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);

		internal static void Add(Tween t)
		{
			if (runner == null)
			{
				// The runner is gone only when the whole world was torn down; its tweens go with it.
				active.Clear();
				var go = new GameObject("[DOTween]");
				go.hideFlags = HideFlags.HideAndDontSave;
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			active.Add(t);
		}

		// Tweens nested in a sequence are driven by it, so only root tweens are matched.
		internal static int ForTarget(UnityEngine.Object target, Action<Tween> action)
		{
			int n = 0;
			foreach (var t in active.ToArray())
				if (!t.killed && t.parent == null && ReferenceEquals(t.target, target)) { action(t); n++; }
			return n;
		}

		internal static void Step(float dt)
		{
			int count = active.Count;
			for (int i = 0; i < count; i++)
			{
				var t = active[i];
				if (t.parent != null) continue;
				// Like DOTween's safe mode: a tween that throws is reported and killed, the others go on.
				try { t.Update(dt); }
				catch (Exception e) { t.killed = true; Debug.LogException(e); }
			}
			active.RemoveAll(t => t.killed || t.parent != null);
		}

		internal sealed class Runner : MonoBehaviour
		{
			/// <summary>
			/// Every tween advances by scaled Time.deltaTime in Update; DOTween also lets a tween
			/// pick late, fixed or manual updates and unscaled time through SetUpdate, which this
			/// stub lacks.
			/// </summary>
			void Update() => Step(Time.deltaTime);
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
		public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
		{
			if (t != null) { t.ease = ease; t.overshoot = overshoot; }
			return t;
		}
		public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null && !t.started) t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t != null && !t.started) t.loops = loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (t != null && !t.started) { t.loops = loops; t.loopType = loopType; }
			return t;
		}
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween { if (t != null) t.playing = true; return t; }
		public static T Pause<T>(this T t) where T : Tween { if (t != null) t.playing = false; return t; }
		public static void Complete(this Tween t) => t?.DoComplete();
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || t.killed) return;
			if (complete) t.DoComplete();
			t.killed = true;
		}
		public static bool IsActive(this Tween t) => t != null && !t.killed;
		/// <summary>
		/// A root tween that finished keeps complete set after it is killed, so this returns true
		/// here; DOTween's IsComplete returns false for a killed tween.
		/// </summary>
		public static bool IsComplete(this Tween t) => t != null && t.complete;
		public static bool IsPlaying(this Tween t) => t != null && !t.killed && t.playing && !t.complete;
	}
}
