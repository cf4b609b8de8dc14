// Stand-in for UnityEngine.Canvas, CanvasGroup (Unity UI, headless) and UnityEngine.UI.CanvasScaler, GraphicRaycaster: nothing is drawn; scale and hit tests are computed.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour
	{
		[SerializeField] RenderMode m_RenderMode;
		[SerializeField] Camera m_Camera;
		[SerializeField] int m_SortingOrder;
		float m_ScaleFactor = 1f;

		/// <summary>
		/// Internal and read-only in this stub, while Unity's Canvas exposes renderMode,
		/// worldCamera and sortingOrder as public settable properties.
		/// </summary>
		internal RenderMode renderMode => m_RenderMode;
		internal Camera worldCamera => m_Camera;
		internal int sortingOrder => m_SortingOrder;
		public float scaleFactor { get => m_ScaleFactor; set => m_ScaleFactor = Mathf.Max(0.0001f, value); }
	}

	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		[SerializeField] bool m_Interactable = true;
		[SerializeField] bool m_BlocksRaycasts = true;
		[SerializeField] bool m_IgnoreParentGroups;

		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }

		// Walks the enabled groups from go upwards until one ignores its parents; false if any of them says no.
		internal static bool Allows(GameObject go, System.Func<CanvasGroup, bool> test)
		{
			for (var t = go.transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (var g in t.GetComponents<CanvasGroup>())
				{
					if (!g.enabled) continue;
					if (!test(g)) return false;
					stop |= g.m_IgnoreParentGroups;
				}
				if (stop) break;
			}
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
		public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

		[SerializeField] ScaleMode m_UiScaleMode;
		[SerializeField] float m_ScaleFactor = 1f;
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800, 600);
		[SerializeField] ScreenMatchMode m_ScreenMatchMode;
		[SerializeField] float m_MatchWidthOrHeight;

		public Vector2 referenceResolution { get => m_ReferenceResolution; set => m_ReferenceResolution = value; }

		protected override void OnEnable() => Handle();
		protected virtual void Update() => Handle();

		void Handle()
		{
			var canvas = GetComponent<Canvas>();
			if (canvas == null || canvas.renderMode == RenderMode.WorldSpace) return;
			float scale = m_ScaleFactor;
			// ConstantPhysicalSize falls through to the plain scale factor here, whereas Unity
			// derives that mode's scale from the screen's DPI; world-space canvases are left
			// untouched above, while Unity sets their pixel density instead.
			if (m_UiScaleMode == ScaleMode.ScaleWithScreenSize && m_ReferenceResolution.x > 0 && m_ReferenceResolution.y > 0)
			{
				float w = Mathf.Log(Screen.width / m_ReferenceResolution.x, 2), h = Mathf.Log(Screen.height / m_ReferenceResolution.y, 2);
				float log = m_ScreenMatchMode == ScreenMatchMode.Expand ? Mathf.Min(w, h)
					: m_ScreenMatchMode == ScreenMatchMode.Shrink ? Mathf.Max(w, h)
					: Mathf.Lerp(w, h, m_MatchWidthOrHeight);
				scale = Mathf.Pow(2, log);
			}
			canvas.scaleFactor = scale;
		}
	}

	// Hits the raycast-target graphics of its canvas whose rectangles hold the pointer.
	[RequireComponent(typeof(Canvas))]
	public class GraphicRaycaster : BaseRaycaster
	{
		Canvas canvas => GetComponent<Canvas>();

		public override Camera eventCamera
		{
			get
			{
				var c = canvas;
				return c == null || c.renderMode == RenderMode.ScreenSpaceOverlay ? null : c.worldCamera;
			}
		}

		internal override int priority => canvas != null && canvas.renderMode == RenderMode.ScreenSpaceOverlay ? 1 : 0;

		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
		{
			var c = canvas;
			if (c == null) return;
			var cam = eventCamera;
			var graphics = GetComponentsInChildren<Graphic>();
			for (int i = 0; i < graphics.Length; i++)
			{
				var g = graphics[i];
				if (!g.raycastTarget || !g.IsActive() || g.canvas != c || !g.Contains(eventData.position, cam, c)) continue;
				if (!CanvasGroup.Allows(g.gameObject, grp => grp.blocksRaycasts)) continue;
				// depth is the graphic's index among the canvas's children, not Unity's draw
				// depth.
				resultAppendList.Add(new RaycastResult
				{
					gameObject = g.gameObject, module = this, depth = i, sortingOrder = c.sortingOrder,
				});
			}
		}
	}
}
