// Stand-in for UnityEngine.Random (Unity engine): a real pseudo-random generator, seedable with InitState.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_Rng = new System.Random();

		public static void InitState(int seed) => s_Rng = new System.Random(seed);

		// Inclusive of both ends, as in Unity.
		public static float value => (float)(s_Rng.Next(0, 16777217) / 16777216.0);

		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (maxInclusive - minInclusive) * value;
		public static int Range(int minInclusive, int maxExclusive) =>
			maxExclusive > minInclusive ? s_Rng.Next(minInclusive, maxExclusive) : maxExclusive < minInclusive ? s_Rng.Next(maxExclusive + 1, minInclusive + 1) : minInclusive;
	}
}
