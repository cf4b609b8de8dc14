// Stand-in for UnityEngine.EventSystems input modules and raycasters (Unity UI): touches become pointer events on what lies under them.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class BaseRaycaster : UIBehaviour
	{
		internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

		public abstract Camera eventCamera { get; }
		internal virtual int priority => 0;
		public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

		protected override void OnEnable() => s_Raycasters.Add(this);
		protected override void OnDisable() => s_Raycasters.Remove(this);
	}

	// There are no 2D physics in the stand-in, so nothing is hit through colliders.
	public class Physics2DRaycaster : BaseRaycaster
	{
		public override Camera eventCamera => GetComponent<Camera>();
		public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		protected List<RaycastResult> m_RaycastResultCache = new List<RaycastResult>();
		EventSystem m_EventSystem;

		protected EventSystem eventSystem => m_EventSystem != null ? m_EventSystem : (m_EventSystem = GetComponent<EventSystem>());

		public abstract void Process();

		protected static RaycastResult FindFirstRaycast(List<RaycastResult> candidates)
		{
			foreach (var r in candidates)
				if (r.gameObject != null) return r;
			return new RaycastResult();
		}

		// Sends exit to the objects the pointer leaves and enter to those it now lies over, up to their common parent.
		protected void HandlePointerExitAndEnter(PointerEventData data, GameObject newEnter)
		{
			// Unity also adds each entered object to the event data's hovered list and removes it
			// on exit; here no such list is kept.
			if (data.pointerEnter == newEnter) return;
			Transform common = null;
			if (newEnter != null && data.pointerEnter != null)
				for (var a = data.pointerEnter.transform; a != null && common == null; a = a.parent)
					for (var b = newEnter.transform; b != null; b = b.parent)
						if (a == b) { common = a; break; }
			if (data.pointerEnter != null)
				for (var t = data.pointerEnter.transform; t != null && t != common; t = t.parent)
					ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
			data.pointerEnter = newEnter;
			if (newEnter != null)
				for (var t = newEnter.transform; t != null && t != common; t = t.parent)
					ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
		}
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;

		protected Dictionary<int, PointerEventData> m_PointerData = new Dictionary<int, PointerEventData>();

		protected bool GetPointerData(int id, out PointerEventData data, bool create)
		{
			if (m_PointerData.TryGetValue(id, out data) || !create) return false;
			data = new PointerEventData(eventSystem) { pointerId = id };
			m_PointerData.Add(id, data);
			return true;
		}

		protected PointerEventData GetLastPointerEventData(int id)
		{
			GetPointerData(id, out var data, false);
			return data;
		}

		protected void RemovePointerData(PointerEventData data) => m_PointerData.Remove(data.pointerId);

		void UpdatePosition(PointerEventData data, Vector2 position, bool fresh)
		{
			data.delta = fresh ? Vector2.zero : position - data.position;
			data.position = position;
			data.button = PointerEventData.InputButton.Left;
			eventSystem.RaycastAll(data, m_RaycastResultCache);
			data.pointerCurrentRaycast = FindFirstRaycast(m_RaycastResultCache);
			m_RaycastResultCache.Clear();
		}

		protected PointerEventData GetTouchPointerEventData(Touch input, out bool pressed, out bool released)
		{
			bool created = GetPointerData(input.fingerId, out var data, true);
			pressed = created || input.phase == TouchPhase.Began;
			released = input.phase == TouchPhase.Canceled || input.phase == TouchPhase.Ended;
			UpdatePosition(data, input.position, pressed);
			return data;
		}

		/// <summary>
		/// Unlike Unity, a press here neither changes the event system's selected object nor
		/// records a click count or click time, so double taps are not counted.
		/// </summary>
		protected void ProcessPress(PointerEventData data, bool pressed, bool released)
		{
			var current = data.pointerCurrentRaycast.gameObject;
			if (pressed)
			{
				data.eligibleForClick = true;
				data.delta = Vector2.zero;
				data.dragging = false;
				data.useDragThreshold = true;
				data.pressPosition = data.position;
				data.pointerPressRaycast = data.pointerCurrentRaycast;
				HandlePointerExitAndEnter(data, current);
				var press = ExecuteEvents.ExecuteHierarchy(current, data, ExecuteEvents.pointerDownHandler)
					?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(current);
				data.pointerPress = press;
				data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(current);
				if (data.pointerDrag != null)
					ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
			}
			if (released)
			{
				ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
				var click = ExecuteEvents.GetEventHandler<IPointerClickHandler>(current);
				if (data.pointerPress != null && data.pointerPress == click && data.eligibleForClick)
					ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerClickHandler);
				else if (data.pointerDrag != null && data.dragging)
					ExecuteEvents.ExecuteHierarchy(current, data, ExecuteEvents.dropHandler);
				data.eligibleForClick = false;
				data.pointerPress = null;
				if (data.pointerDrag != null && data.dragging)
					ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
				data.dragging = false;
				data.pointerDrag = null;
			}
		}

		protected virtual void ProcessMove(PointerEventData pointerEvent) => HandlePointerExitAndEnter(pointerEvent, pointerEvent.pointerCurrentRaycast.gameObject);

		protected virtual void ProcessDrag(PointerEventData pointerEvent)
		{
			if (!pointerEvent.IsPointerMoving() || pointerEvent.pointerDrag == null) return;
			if (!pointerEvent.dragging)
			{
				float threshold = eventSystem.pixelDragThreshold;
				if (pointerEvent.useDragThreshold && (pointerEvent.position - pointerEvent.pressPosition).sqrMagnitude < threshold * threshold) return;
				ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.beginDragHandler);
				pointerEvent.dragging = true;
			}
			if (pointerEvent.pointerPress != pointerEvent.pointerDrag)
			{
				ExecuteEvents.Execute(pointerEvent.pointerPress, pointerEvent, ExecuteEvents.pointerUpHandler);
				pointerEvent.eligibleForClick = false;
				pointerEvent.pointerPress = null;
			}
			ExecuteEvents.Execute(pointerEvent.pointerDrag, pointerEvent, ExecuteEvents.dragHandler);
		}
	}

	// Each frame every touch is turned into pointer events.
	public class StandaloneInputModule : PointerInputModule
	{
		/// <summary>
		/// Only touches are read here; Unity's StandaloneInputModule also handles the mouse,
		/// keyboard navigation with submit and cancel, and update events for the selected object.
		/// </summary>
		public override void Process()
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				var data = GetTouchPointerEventData(Input.GetTouch(i), out bool pressed, out bool released);
				ProcessPress(data, pressed, released);
				if (released)
				{
					HandlePointerExitAndEnter(data, null);
					RemovePointerData(data);
				}
				else
				{
					ProcessMove(data);
					ProcessDrag(data);
				}
			}
		}
	}
}
