// Stand-in for UnityEngine.Input, Touch, Screen, SystemInfo, QualitySettings, LayerMask and Gizmos (Unity engine, headless):
// no device; the host drives the keys with Input.SimulateKeyDown.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly Dictionary<KeyCode, int> s_KeyDownFrame = new Dictionary<KeyCode, int>();

		// A simulated press is seen by GetKeyDown during exactly one frame: the frame after the call.
		public static void SimulateKeyDown(KeyCode key)
		{
			lock (s_KeyDownFrame) s_KeyDownFrame[key] = Time.frameCount + 1;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			lock (s_KeyDownFrame)
			{
				if (!s_KeyDownFrame.TryGetValue(key, out int frame)) return false;
				// A press left from before the engine was reset is dropped.
				if (frame > Time.frameCount + 1) s_KeyDownFrame.Remove(key);
				return frame == Time.frameCount;
			}
		}

		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) => touches[index];
		public static DeviceOrientation deviceOrientation => DeviceOrientation.Unknown;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class SystemInfo
	{
		public static string deviceModel => "Headless";
		public static string operatingSystem => "Android OS 10 / API-29";
	}

	public static class QualitySettings
	{
		static int s_Level = 5;
		public static int vSyncCount { get; set; } = 1;
		public static int GetQualityLevel() => s_Level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => s_Level = index;
	}

	public struct LayerMask
	{
		static readonly string[] s_Builtin = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		public static int NameToLayer(string layerName) => layerName == null ? -1 : System.Array.IndexOf(s_Builtin, layerName);
	}

	// Nothing is drawn.
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
