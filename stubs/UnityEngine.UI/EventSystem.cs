// Stand-in for UnityEngine.EventSystems (Unity UI): event system, event data, handler interfaces and dispatch to components.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() => isActiveAndEnabled;
	}

	public enum MoveDirection { Left, Up, Right, Down, None }

	public class BaseEventData
	{
		/// <summary>
		/// The event system argument is discarded, unlike Unity, which keeps it so the data can
		/// report the current input module and selected object.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public struct RaycastResult
	{
		public GameObject gameObject;
		public BaseRaycaster module;
		public float distance;
		public int depth;
		public int sortingOrder;
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public int pointerId { get; set; } = -1;
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public bool eligibleForClick { get; set; }
		public bool dragging { get; set; }
		public bool useDragThreshold { get; set; } = true;

		public Camera pressEventCamera => pointerPressRaycast.module != null ? pointerPressRaycast.module.eventCamera : null;
		public bool IsPointerMoving() => delta.sqrMagnitude > 0f;
	}

	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		static PointerEventData P(BaseEventData d) => d as PointerEventData ?? throw new ArgumentException("Pointer event data expected");

		public static EventFunction<IPointerEnterHandler> pointerEnterHandler { get; } = (h, d) => h.OnPointerEnter(P(d));
		public static EventFunction<IPointerExitHandler> pointerExitHandler { get; } = (h, d) => h.OnPointerExit(P(d));
		public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown(P(d));
		public static EventFunction<IPointerUpHandler> pointerUpHandler { get; } = (h, d) => h.OnPointerUp(P(d));
		public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick(P(d));
		public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag { get; } = (h, d) => h.OnInitializePotentialDrag(P(d));
		public static EventFunction<IBeginDragHandler> beginDragHandler { get; } = (h, d) => h.OnBeginDrag(P(d));
		public static EventFunction<IDragHandler> dragHandler { get; } = (h, d) => h.OnDrag(P(d));
		public static EventFunction<IEndDragHandler> endDragHandler { get; } = (h, d) => h.OnEndDrag(P(d));
		public static EventFunction<IDropHandler> dropHandler { get; } = (h, d) => h.OnDrop(P(d));

		static List<T> Handlers<T>(GameObject go) where T : IEventSystemHandler
		{
			var list = new List<T>();
			if (go == null || !go.activeInHierarchy) return list;
			foreach (var c in go.GetComponents<Component>())
				if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) list.Add(h);
			return list;
		}

		// Sends the event to every live handler of type T on target; true if there was one.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			var handlers = Handlers<T>(target);
			foreach (var h in handlers)
			{
				try { functor(h, eventData); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return handlers.Count > 0;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
		{
			for (var t = root != null ? root.transform : null; t != null; t = t.parent)
				if (Execute(t.gameObject, eventData, callbackFunction)) return t.gameObject;
			return null;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler => Handlers<T>(go).Count > 0;

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler
		{
			for (var t = root != null ? root.transform : null; t != null; t = t.parent)
				if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
			return null;
		}
	}

	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();

		[SerializeField] int m_DragThreshold = 10;
		GameObject m_Selected;
		BaseInputModule m_CurrentInputModule;

		// The first enabled one; objects destroyed without being disabled (an engine reset) drop out.
		public static EventSystem current
		{
			// Get-only in this stub; Unity's current also has a setter that moves the given system
			// to the front of the list.
			get
			{
				s_Systems.RemoveAll(e => e == null);
				return s_Systems.Count > 0 ? s_Systems[0] : null;
			}
		}
		public int pixelDragThreshold { get => m_DragThreshold; set => m_DragThreshold = value; }
		public BaseInputModule currentInputModule => m_CurrentInputModule;
		public GameObject currentSelectedGameObject => m_Selected;

		/// <summary>
		/// Only stores the object, while Unity also sends deselect and select events to the old and
		/// new objects.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected) => m_Selected = selected;

		protected override void OnEnable()
		{
			s_Systems.Add(this);
			UpdateModule();
		}

		protected override void OnDisable() => s_Systems.Remove(this);

		/// <summary>
		/// Keeps the current module while it is active, else takes the first active one; Unity also
		/// asks modules whether they should activate and calls their activate and deactivate hooks
		/// on a switch.
		/// </summary>
		void UpdateModule()
		{
			if (m_CurrentInputModule != null && m_CurrentInputModule.IsActive()) return;
			m_CurrentInputModule = null;
			foreach (var m in GetComponents<BaseInputModule>())
				if (m.IsActive()) { m_CurrentInputModule = m; break; }
		}

		protected virtual void Update()
		{
			if (current != this) return;
			UpdateModule();
			if (m_CurrentInputModule != null) m_CurrentInputModule.Process();
		}

		// Every active raycaster's hits, front-most first.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			raycastResults.Clear();
			BaseRaycaster.s_Raycasters.RemoveAll(r => r == null);
			foreach (var r in BaseRaycaster.s_Raycasters.ToArray())
				if (r.IsActive()) r.Raycast(eventData, raycastResults);
			// Orders by priority, sorting order, depth and distance only; Unity's comparer also
			// weighs camera depth, sorting layer and render order.
			raycastResults.Sort((a, b) =>
			{
				if (a.module.priority != b.module.priority) return b.module.priority.CompareTo(a.module.priority);
				if (a.sortingOrder != b.sortingOrder) return b.sortingOrder.CompareTo(a.sortingOrder);
				if (a.depth != b.depth) return b.depth.CompareTo(a.depth);
				return a.distance.CompareTo(b.distance);
			});
		}
	}
}
