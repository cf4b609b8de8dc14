/*
 * Scalar easing functions that map a progress value step onto a value between src and dst, plus a
 * dispatcher that picks one by enum. Each function scales the change dst − src by a curve of step.
 * Over 0..1, every curve except SinPi and Absolute goes from src at step 0 to dst at step 1. Step
 * is never clamped, so values outside 0..1 extrapolate.
 */
using UnityEngine;

namespace LanvaTia.App.Sys.Math
{
	public class Tween
	{
		/// <summary>
		/// Selects the curve for Interpolate; SIN_PI and ABSOLUTE do not ease from src to dst (see
		/// their methods).
		/// </summary>
		public enum TWEEN_FUNCTION
		{
			TWEEN_FUNCTION_LINEAR,
			TWEEN_FUNCTION_SIN_EASE_IN,
			TWEEN_FUNCTION_SIN_EASE_OUT,
			TWEEN_FUNCTION_SIN_EASE_IN_OUT,
			TWEEN_FUNCTION_SIN_PI,
			TWEEN_FUNCTION_QUAD_EASE_IN,
			TWEEN_FUNCTION_QUAD_EASE_OUT,
			TWEEN_FUNCTION_QUAD_EASE_IN_OUT,
			TWEEN_FUNCTION_CUBIC_EASE_IN,
			TWEEN_FUNCTION_CUBIC_EASE_OUT,
			TWEEN_FUNCTION_CUBIC_EASE_IN_OUT,
			TWEEN_FUNCTION_QUART_EASE_IN,
			TWEEN_FUNCTION_QUART_EASE_OUT,
			TWEEN_FUNCTION_QUART_EASE_IN_OUT,
			TWEEN_FUNCTION_QUINT_EASE_IN,
			TWEEN_FUNCTION_QUINT_EASE_OUT,
			TWEEN_FUNCTION_QUINT_EASE_IN_OUT,
			TWEEN_FUNCTION_ABSOLUTE
		}

		public static float Interpolate (TWEEN_FUNCTION function, float src, float dst, float step)
		{
			switch (function)
			{
			case TWEEN_FUNCTION.TWEEN_FUNCTION_LINEAR:
				return Linear (src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_SIN_EASE_IN:
				return EaseInSin (src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_SIN_EASE_OUT:
				return EaseOutSin(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_SIN_EASE_IN_OUT:
				return EaseInOutSin(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_SIN_PI:
				return SinPi(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_CUBIC_EASE_IN:
				return EaseInCubic(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_CUBIC_EASE_OUT:
				return EaseOutCubic(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_CUBIC_EASE_IN_OUT:
				return EaseInOutCubic(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUAD_EASE_IN:
				return EaseInQuad(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUAD_EASE_OUT:
				return EaseOutQuad(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUAD_EASE_IN_OUT:
				return EaseInOutQuad(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUART_EASE_IN:
				return EaseInQuart(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUART_EASE_OUT:
				return EaseOutQuart(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUART_EASE_IN_OUT:
				return EaseInOutQuart(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUINT_EASE_IN:
				return EaseInQuint(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUINT_EASE_OUT:
				return EaseOutQuint(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_QUINT_EASE_IN_OUT:
				return EaseInOutQuint(src, dst, step);
			case TWEEN_FUNCTION.TWEEN_FUNCTION_ABSOLUTE:
				return Absolute(src, dst, step);

			// Only reached by integer values cast to the enum that name no member, and these fall
			// back to linear.
			default:
				return Linear (src, dst, step);
			}
		}

		/// <summary>
		/// Example: src 10, dst 20 and step 0.25 give 10 + 10·0.25 = 12.5.
		/// </summary>
		public static float Linear (float src, float dst, float step)
		{
			return src + (dst - src) * step;
		}

		/// <summary>
		/// Scales the change by sin(π/2·step), which rises fastest near step 0; at step 0.5 this
		/// gives about 0.707 of the change.
		/// </summary>
		public static float EaseInSin (float src, float dst, float step)
		{
			float diff = (dst - src);
			return src + diff * Mathf.Sin (MathLib.PI_OVER_2 * (step));
		}

		/// <summary>
		/// Uses 1 − cos(π/2·step), which starts flat and steepens toward step 1; step 0.5 gives
		/// about 0.293 of the change.
		/// </summary>
		public static float EaseOutSin (float src, float dst, float step)
		{
			float diff = (dst - src);
			return src + diff * (-Mathf.Cos (MathLib.PI_OVER_2 * (step)) + 1);
		}

		/// <summary>
		/// Uses half a cosine period, (1 − cos(π·step))/2, which is flat at both ends and gives
		/// exactly half the change at step 0.5.
		/// </summary>
		public static float EaseInOutSin (float src, float dst, float step)
		{
			float diff = (dst - src);
			return src + diff * ((-Mathf.Cos (MathLib.PI * (step)) + 1) / 2);
		}

		/// <summary>
		/// Reaches dst at step 0.5 and returns to src at step 1, so it traces a pulse rather than a
		/// move.
		/// </summary>
		public static float SinPi (float src, float dst, float step)
		{
			return src + (float)(dst - src) * Mathf.Sin(step * MathLib.PI);
		}

		public static float EaseInQuad(float src, float dst, float step)
		{
			float diff = dst - src;
			float b = src;
			float time = step;
			return diff * time * time + b;
		}

		/// <summary>
		/// Expands to change·(2t − t²); step 0.5 gives 0.75 of the change.
		/// </summary>
		public static float EaseOutQuad(float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step;
			return -change * time*(time-2) + b;
		}

		/// <summary>
		/// Step is doubled, so the first half (time below 1) eases in over half the change and the
		/// second half eases out. Step 0.75 gives time 0.5 after the decrement, which yields 0.875
		/// of the change.
		/// </summary>
		public static float EaseInOutQuad(float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = (float)step / (float)0.5;

			if (time < 1)
				return change / 2 * time * time + b;
			time--;
			return -change / 2 * (time*(time-2) - 1) + b;
		}

		public static float EaseInCubic(float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step;
			return change*time*time*time + b;
		}

		/// <summary>
		/// Shifting time to step − 1 turns t³ + 1 into an ease-out; step 0.5 gives −0.125 + 1 =
		/// 0.875 of the change.
		/// </summary>
		public static float EaseOutCubic (float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step;
			time--;
			return change*(time*time*time + 1) + b;
		}

		/// <summary>
		/// Uses the same halving scheme as EaseInOutQuad, but with cubes; step 0.75 gives time −0.5
		/// after subtracting 2, and (−0.125 + 2)/2 = 0.9375 of the change.
		/// </summary>
		public static float EaseInOutCubic (float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step;
			time /= (float)0.5;
			if (time < 1) 
				return change/2*time*time*time + b;
			time -= 2;
			return change/2*(time*time*time + 2) + b;
		}

		public static float EaseInQuart (float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step;
			return change*time*time*time*time + b;
		}

		/// <summary>
		/// With t = step − 1 this is 1 − t⁴; step 0.5 gives 1 − 0.0625 = 0.9375 of the change.
		/// </summary>
		public static float EaseOutQuart (float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step;
			time--;
			return -change*(time*time*time*time - 1) + b;
		}

		public static float EaseInOutQuart (float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step / (float)0.5;
			if (time < 1)
				return change/2*time*time*time*time + b;
			time -= 2;
			return -change / 2 * (time * time * time * time - 2) + b;
		}

		public static float EaseInQuint (float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step;
			return change * time * time * time * time * time + src;
		}

		public static float EaseOutQuint (float src, float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step - 1;
			return change * (time * time * time * time * time + 1) + b;
		}

		public static float EaseInOutQuint (float src,  float dst, float step)
		{
			float change = dst - src;
			float b = src;
			float time = step / (float)0.5;
			if (time < 1)
				return change/2 * time*time*time*time*time + src;
			time -= 2;
			return change/2 * (time * time * time * time * time + 2) + src;
		}

		/// <summary>
		/// Ignores src and step and jumps straight to dst.
		/// </summary>
		public static float Absolute (float src, float dst, float step)
		{
			return dst;
		}
	}
}
