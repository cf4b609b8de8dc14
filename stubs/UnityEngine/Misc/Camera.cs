// Stand-in for UnityEngine.Camera (Unity engine, headless): an orthographic projection over the Screen; nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		static readonly List<Camera> s_All = new List<Camera>();

		public Camera() { lock (s_All) s_All.Add(this); }

		// The first enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				lock (s_All)
				{
					s_All.RemoveAll(c => c.m_Destroyed);
					// Falling back to an untagged camera differs from Unity, where main is null
					// when no enabled camera is tagged MainCamera.
					return s_All.Find(c => IsLive(c) && c.CompareTag("MainCamera")) ?? s_All.Find(IsLive);
				}
			}
		}

		static bool IsLive(Camera c) => c.isActiveAndEnabled && !c.gameObject.m_IsAsset;

		float? m_Aspect;

		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public RenderTexture targetTexture { get; set; }
		int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;
		public float aspect { get => m_Aspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => m_Aspect = value; }

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float x = (position.x / pixelWidth * 2f - 1f) * orthographicSize * aspect;
			float y = (position.y / pixelHeight * 2f - 1f) * orthographicSize;
			return transform.position + transform.rotation * new Vector3(x, y, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (orthographicSize * aspect) + 1f) / 2f * pixelWidth, (local.y / orthographicSize + 1f) / 2f * pixelHeight, local.z);
		}
	}
}
