// Stand-in for UnityEngine.Time (Unity engine, headless): the player loop advances a fixed 1/60 s step a frame.
namespace UnityEngine
{
	public static class Time
	{
		internal const float FrameStep = 1f / 60f;
		internal static double s_Time, s_UnscaledTime;
		internal static float s_DeltaTime, s_UnscaledDeltaTime, s_TimeScale = 1f, s_FixedDeltaTime = 0.02f;
		internal static int s_FrameCount;

		public static float time => (float)s_Time;
		public static float deltaTime => s_DeltaTime;
		public static float unscaledTime => (float)s_UnscaledTime;
		public static float unscaledDeltaTime => s_UnscaledDeltaTime;
		/// <summary>
		/// Unlike Unity, where this is wall-clock time, here it equals the unscaled clock and moves
		/// forward only 1/60 s per Advance call.
		/// </summary>
		public static float realtimeSinceStartup => (float)s_UnscaledTime;
		public static int frameCount => s_FrameCount;
		public static float timeScale
		{
			get => s_TimeScale;
			set => s_TimeScale = value < 0f ? 0f : value;
		}
		public static float fixedDeltaTime
		{
			get => s_FixedDeltaTime;
			set => s_FixedDeltaTime = value > 0.0001f ? value : 0.0001f;
		}

		internal static void Advance()
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = FrameStep;
			s_DeltaTime = FrameStep * s_TimeScale;
			s_UnscaledTime += 1.0 / 60.0;
			s_Time += s_TimeScale / 60.0;
		}

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = 0.0;
			s_DeltaTime = s_UnscaledDeltaTime = 0f;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
			s_FrameCount = 0;
		}
	}
}
