/*
 * Static Unity vector and angle helpers: a looser vector equality, per-axis angular smoothing,
 * component-wise multiplication, and a direction angle mapped into 0..2π.
 */
using UnityEngine;

namespace LanvaTia.App.Sys.Math
{
	public class MathLib
	{
		public static readonly float PI = 3.14159265f;
		public static readonly float PI_OVER_2 = 1.57079633f;

		// vector equality because unity's one is too strict
		public static bool ApproximatelyEquals (Vector3 a, Vector3 b)
		{
			var delta = a - b;
			const float kEpsilon = 0.0001f;
			// The squared length is compared with 0.0001, so two vectors count as equal when they
			// are less than 0.01 apart.
			return Vector3.SqrMagnitude (delta) < kEpsilon;
		}

		public static Vector3 SmoothDampEuler (Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
		{
			return new Vector3 (Mathf.SmoothDampAngle (current.x, target.x, ref velocity.x, smoothTime),
				Mathf.SmoothDampAngle (current.y, target.y, ref velocity.y, smoothTime),
				Mathf.SmoothDampAngle (current.z, target.z, ref velocity.z, smoothTime));
		}

		public static Vector3 MultiplyVectors (Vector3 v, Vector3 w)
		{
			v.x *= w.x;
			v.y *= w.y;
			v.z *= w.z;
			return v;
		}

		/// <summary>
		/// Atan2 returns radians in −π..π, and negative results get 2π added; a difference of (0,
		/// −1) gives −π/2, which becomes 3π/2.
		/// </summary>
		public static float GetLargeAngle (Vector2 src, Vector2 dst)
		{
			Vector2 diff = dst - src;
			float r = Mathf.Atan2(diff.y, diff.x);
			return r < 0 ? MathLib.PI * 2 + r : r;
		}
	}
}
