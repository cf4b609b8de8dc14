// Stand-in for UnityEngine.UI.ScrollRect (Unity UI, headless): content moves with drags and inertia inside its
// viewport; normalized positions are computed from the rectangles.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity's ScrollRect, this one takes no scroll-wheel input and drives no scrollbars.
	/// </summary>
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		[Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }

		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] bool m_Inertia = true;
		[SerializeField] float m_DecelerationRate = 0.135f;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

		Vector2 m_Velocity, m_PointerStart, m_ContentStart, m_PrevPosition;
		bool m_Dragging;

		public RectTransform content { get => m_Content; set => m_Content = value; }
		public RectTransform viewport { get => m_Viewport; set => m_Viewport = value; }
		public bool horizontal { get => m_Horizontal; set => m_Horizontal = value; }
		public bool vertical { get => m_Vertical; set => m_Vertical = value; }
		public MovementType movementType { get => m_MovementType; set => m_MovementType = value; }
		public Vector2 velocity { get => m_Velocity; set => m_Velocity = value; }
		public ScrollRectEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

		public float horizontalNormalizedPosition { get => GetNormalized(0); set => SetNormalized(value, 0); }
		public float verticalNormalizedPosition { get => GetNormalized(1); set => SetNormalized(value, 1); }

		RectTransform viewRect => m_Viewport != null ? m_Viewport : GetComponent<RectTransform>();

		// The content's extent along one axis, in the viewport's space.
		void ContentBounds(int axis, out float min, out float max)
		{
			min = max = 0f;
			var view = viewRect;
			if (m_Content == null || view == null) return;
			var corners = new Vector3[4];
			m_Content.GetWorldCorners(corners);
			min = float.MaxValue; max = float.MinValue;
			foreach (var c in corners)
			{
				float v = view.InverseTransformPoint(c)[axis];
				min = Mathf.Min(min, v);
				max = Mathf.Max(max, v);
			}
		}

		void ViewBounds(int axis, out float min, out float max)
		{
			var view = viewRect;
			var r = view != null ? view.rect : default;
			min = axis == 0 ? r.xMin : r.yMin;
			max = axis == 0 ? r.xMax : r.yMax;
		}

		float GetNormalized(int axis)
		{
			ContentBounds(axis, out float cMin, out float cMax);
			ViewBounds(axis, out float vMin, out float vMax);
			float hidden = (cMax - cMin) - (vMax - vMin);
			if (hidden <= 0f) return vMin > cMin ? 1f : 0f;
			return (vMin - cMin) / hidden;
		}

		void SetNormalized(float value, int axis)
		{
			if (m_Content == null) return;
			ContentBounds(axis, out float cMin, out float cMax);
			ViewBounds(axis, out float vMin, out float vMax);
			float hidden = (cMax - cMin) - (vMax - vMin);
			float shift = vMin - value * hidden - cMin;
			if (Mathf.Abs(shift) < 0.01f) return;
			var p = m_Content.localPosition;
			p[axis] += shift;
			m_Content.localPosition = p;
			var v = m_Velocity;
			v[axis] = 0f;
			m_Velocity = v;
		}

		// How far the content must move along an axis to cover the viewport again.
		float Offset(int axis)
		{
			if (m_MovementType == MovementType.Unrestricted) return 0f;
			ContentBounds(axis, out float cMin, out float cMax);
			ViewBounds(axis, out float vMin, out float vMax);
			bool small = cMax - cMin <= vMax - vMin;
			if (axis == 0) return small || cMin > vMin ? vMin - cMin : cMax < vMax ? vMax - cMax : 0f;
			return small || cMax < vMax ? vMax - cMax : cMin > vMin ? vMin - cMin : 0f;
		}

		void Move(Vector2 delta)
		{
			if (!m_Horizontal) delta.x = 0f;
			if (!m_Vertical) delta.y = 0f;
			m_Content.localPosition += new Vector3(delta.x, delta.y, 0f);
		}

		void Clamp()
		{
			for (int axis = 0; axis < 2; axis++)
			{
				float off = Offset(axis);
				if (Mathf.Abs(off) < 0.01f) continue;
				var d = Vector2.zero;
				d[axis] = off;
				Move(d);
				var v = m_Velocity;
				v[axis] = 0f;
				m_Velocity = v;
			}
		}

		protected override void OnDisable() => m_Dragging = false;

		public void OnInitializePotentialDrag(PointerEventData eventData) => m_Velocity = Vector2.zero;

		public void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
			m_PointerStart = eventData.position;
			m_ContentStart = m_Content.localPosition;
			m_Dragging = true;
		}

		/// <summary>
		/// Unity maps the pointer into the viewport's local space through the event camera and, for
		/// Elastic movement, damps overshoot with a rubber-band factor; here the screen delta is
		/// only divided by the canvas scale, so Elastic drags past the edge move freely.
		/// </summary>
		public void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || m_Content == null) return;
			var canvas = GetComponentInParent<Canvas>();
			float scale = canvas != null ? canvas.scaleFactor : 1f;
			Vector2 target = m_ContentStart + (eventData.position - m_PointerStart) / scale;
			Move(target - (Vector2)m_Content.localPosition);
			if (m_MovementType == MovementType.Clamped) Clamp();
		}

		public void OnEndDrag(PointerEventData eventData) => m_Dragging = false;

		protected virtual void LateUpdate()
		{
			if (m_Content == null) return;
			float dt = Time.unscaledDeltaTime;
			Vector2 pos = m_Content.localPosition;
			if (m_Dragging)
			{
				if (m_Inertia && dt > 0f) m_Velocity = Vector2.Lerp(m_Velocity, (pos - m_PrevPosition) / dt, dt * 10f);
			}
			else
			{
				if (m_Velocity != Vector2.zero && dt > 0f)
				{
					if (m_Inertia)
					{
						Move(m_Velocity * dt);
						m_Velocity *= Mathf.Pow(m_DecelerationRate, dt);
						if (m_Velocity.magnitude < 1f) m_Velocity = Vector2.zero;
					}
					else m_Velocity = Vector2.zero;
				}
				// Elastic and Clamped content both snap back here at once, while Unity springs
				// Elastic content back gradually over its elasticity time.
				Clamp();
			}
			pos = m_Content.localPosition;
			if (pos != m_PrevPosition) m_OnValueChanged.Invoke(new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition));
			m_PrevPosition = pos;
		}
	}
}
