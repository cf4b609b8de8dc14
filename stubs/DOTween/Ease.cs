// Stand-in for DG.Tweening.Ease (DOTween): the easing curves.
using System;

namespace DG.Tweening
{
	/// <summary>
	/// Unlike DOTween's Ease, this enum has no Flash, InFlash, OutFlash or InOutFlash values.
	/// </summary>
	public enum Ease
	{
		Unset, Linear,
		InSine, OutSine, InOutSine,
		InQuad, OutQuad, InOutQuad,
		InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart,
		InQuint, OutQuint, InOutQuint,
		InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic,
		InBack, OutBack, InOutBack,
		InBounce, OutBounce, InOutBounce
	}

	static class Easing
	{
		// Each family is given by its "In" curve; "Out" mirrors it and "InOut" joins the two halves.
		// overshoot: the Back overshoot or the Elastic amplitude (NaN = the default).
		internal static float Evaluate(Ease ease, float x, float overshoot)
		{
			// Unset always becomes OutQuad here; DOTween uses its configurable default ease, which
			// is only OutQuad until changed.
			if (ease == Ease.Unset) ease = Ease.OutQuad;
			if (ease == Ease.Linear) return x;
			int family = (ease - Ease.InSine) / 3, kind = (ease - Ease.InSine) % 3;
			if (kind == 0) return In(family, x, overshoot);
			if (kind == 1) return 1f - In(family, 1f - x, overshoot);
			return x < 0.5f ? In(family, 2f * x, overshoot) / 2f : 1f - In(family, 2f - 2f * x, overshoot) / 2f;
		}

		static float In(int family, float x, float o)
		{
			switch (family)
			{
				case 0: return 1f - (float)Math.Cos(x * Math.PI / 2);
				case 1: return x * x;
				case 2: return x * x * x;
				case 3: return x * x * x * x;
				case 4: return x * x * x * x * x;
				case 5: return x <= 0f ? 0f : (float)Math.Pow(2, 10 * (x - 1));
				case 6: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - x * x));
				case 7:
					if (x <= 0f || x >= 1f) return x;
					float a = float.IsNaN(o) ? 1f : Math.Max(o, 1f), p = 0.3f, s = p / (2f * (float)Math.PI) * (float)Math.Asin(1f / a);
					return -(a * (float)Math.Pow(2, 10 * (x - 1)) * (float)Math.Sin((x - 1 - s) * 2 * Math.PI / p));
				case 8:
					float b = float.IsNaN(o) ? 1.70158f : o;
					return x * x * ((b + 1f) * x - b);
				default: return 1f - OutBounce(1f - x);
			}
		}

		static float OutBounce(float x)
		{
			const float n = 7.5625f, d = 2.75f;
			if (x < 1f / d) return n * x * x;
			if (x < 2f / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
			if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
			x -= 2.625f / d;
			return n * x * x + 0.984375f;
		}
	}
}
