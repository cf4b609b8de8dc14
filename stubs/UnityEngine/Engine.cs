// Stand-in for Unity's native engine core (Unity engine, headless): object registry, lifecycle messages found by
// reflection, the player loop, coroutines, Invoke, SendMessage and Destroy.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<ScriptableObject> s_ScriptableObjects = new List<ScriptableObject>();
		static readonly List<Behaviour> s_Behaviours = new List<Behaviour>();
		static bool s_BehavioursDirty;
		static int s_Seq;
		// While > 0 (data being loaded or cloned) new components get no lifecycle calls; the loader runs them afterwards.
		internal static int s_Suspend;
		// While > 0 new GameObjects are assets (prefabs): outside every scene, never awoken.
		internal static int s_AssetDepth;
		static readonly List<Behaviour> s_StartQueue = new List<Behaviour>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly List<Object> s_DestroyQueue = new List<Object>();
		static readonly List<(Object obj, float time)> s_DelayedDestroy = new List<(Object, float)>();
		static readonly List<(AsyncOperation op, int frame, Action work)> s_Pending = new List<(AsyncOperation, int, Action)>();
		static readonly ConcurrentDictionary<(Type, string), MethodInfo> s_Methods = new ConcurrentDictionary<(Type, string), MethodInfo>();
		static readonly ConcurrentDictionary<string, Type> s_Types = new ConcurrentDictionary<string, Type>();
		static float s_FixedAccum;
		internal static int s_MainThread = Environment.CurrentManagedThreadId;
		internal static readonly ConcurrentQueue<(string text, string stack, LogType type)> s_ThreadLogs = new ConcurrentQueue<(string, string, LogType)>();
		internal static bool s_Quit;

		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
			public bool done;
		}

		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			return s_Types.GetOrAdd(name, n =>
			{
				Type byName = null;
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					var t = asm.GetType(n, false);
					if (t != null) return t;
				}
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (var t in types)
						if (t != null && t.Name == n && byName == null) byName = t;
				}
				return byName;
			});
		}

		internal static MethodInfo FindMethod(Type type, string name) => s_Methods.GetOrAdd((type, name), key =>
		{
			for (var t = key.Item1; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
				&& t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				MethodInfo found = null;
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == key.Item2 && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
						&& (found == null || m.GetParameters().Length < found.GetParameters().Length))
						found = m;
				if (found != null) return found;
			}
			return null;
		});

		internal static object Call(object target, MethodInfo m, object arg = null)
		{
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		internal static object Message(object target, string name, object arg = null)
		{
			var m = FindMethod(target.GetType(), name);
			return m != null ? Call(target, m, arg) : null;
		}

		// Raises an event handler by handler: an exception is logged and the others still run, as in Unity.
		internal static void Raise(Delegate handlers, params object[] args)
		{
			if (handlers == null) return;
			foreach (var d in handlers.GetInvocationList())
			{
				try { d.DynamicInvoke(args); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			}
		}

		/// <summary>
		/// Only the [DefaultExecutionOrder] attribute sets the order here, whereas Unity also
		/// applies the script execution order set in the project settings.
		/// </summary>
		static int ExecutionOrder(Type t) => t.GetCustomAttribute<DefaultExecutionOrder>(true)?.order ?? 0;

		internal static void Register(GameObject go)
		{
			if (s_AssetDepth > 0) { go.m_IsAsset = true; return; }
			go.m_Scene = SceneManager.TargetScene();
			s_Objects.Add(go);
		}

		static void Track(Behaviour b)
		{
			b.m_Seq = ++s_Seq;
			b.m_Order = ExecutionOrder(b.GetType());
			s_Behaviours.Add(b);
			s_BehavioursDirty = true;
		}

		static List<Behaviour> Behaviours()
		{
			if (s_BehavioursDirty)
			{
				s_Behaviours.RemoveAll(b => b.m_Destroyed);
				s_Behaviours.Sort(CompareOrder);
				s_BehavioursDirty = false;
			}
			return s_Behaviours;
		}

		internal static int CompareOrder(Behaviour a, Behaviour b) => a.m_Order != b.m_Order ? a.m_Order.CompareTo(b.m_Order) : a.m_Seq.CompareTo(b.m_Seq);

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
			{
				Debug.LogError($"AddComponent: '{type}' is not a component type that can be added.");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
				return type == typeof(RectTransform) ? ToRectTransform(go) : go.transform;
			if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.GetComponent(type) != null)
			{
				Debug.LogWarning($"Can't add component '{type.Name}' to {go.name} because it disallows multiple components of its type.");
				return null;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && !req.IsAbstract && go.GetComponent(req) == null) AddComponent(go, req);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is Behaviour b && !go.m_IsAsset)
			{
				Track(b);
				if (s_Suspend == 0 && go.activeInHierarchy)
				{
					Awake(b);
					if (go.activeInHierarchy) Enable(b);
				}
			}
			return c;
		}

		internal static RectTransform ToRectTransform(GameObject go)
		{
			var old = go.transform;
			if (old is RectTransform r) return r;
			var rt = new RectTransform { m_GameObject = go, m_Parent = old.m_Parent, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale };
			rt.m_Children.AddRange(old.m_Children);
			foreach (var c in rt.m_Children) c.m_Parent = rt;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			go.m_Components[0] = rt;
			rt.localPosition = old.m_LocalPosition;
			old.m_Destroyed = true;
			return rt;
		}

		internal static ScriptableObject CreateScriptableObject(Type type, bool awake)
		{
			if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError($"Instance of {type} couldn't be created because it is not a ScriptableObject type that can be created.");
				return null;
			}
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = "";
			s_ScriptableObjects.Add(so);
			if (awake) AwakeScriptableObject(so);
			return so;
		}

		internal static void AwakeScriptableObject(ScriptableObject so)
		{
			Message(so, "Awake");
			Message(so, "OnEnable");
		}

		static void Awake(Behaviour b)
		{
			if (b.m_Awoken || b.m_Destroyed) return;
			b.m_Awoken = true;
			Message(b, "Awake");
		}

		static void Enable(Behaviour b)
		{
			if (b.m_EnabledCalled || !b.m_Enabled || b.m_Destroyed || !b.m_Awoken) return;
			b.m_EnabledCalled = true;
			if (!b.m_Started) s_StartQueue.Add(b);
			Message(b, "OnEnable");
		}

		static void Disable(Behaviour b)
		{
			if (!b.m_EnabledCalled) return;
			b.m_EnabledCalled = false;
			Message(b, "OnDisable");
		}

		internal static void ActivateTree(GameObject go)
		{
			if (go.m_IsAsset || s_Suspend > 0 || !go.activeInHierarchy) return;
			foreach (var c in go.m_Components.ToArray())
				if (c is Behaviour b && go.activeInHierarchy)
				{
					Awake(b);
					if (go.activeInHierarchy) Enable(b);
				}
			foreach (var child in go.transform.m_Children.ToArray()) ActivateTree(child.gameObject);
		}

		// Awake and OnEnable over freshly loaded objects, ordered by [DefaultExecutionOrder] then by hierarchy order.
		internal static void ActivateLoaded(List<GameObject> roots)
		{
			var list = new List<Behaviour>();
			foreach (var r in roots)
				foreach (var c in Collect(typeof(Behaviour), r, true, true, false)) list.Add((Behaviour)c);
			var order = new Dictionary<Behaviour, int>();
			for (int i = 0; i < list.Count; i++) order[list[i]] = i;
			list.Sort((a, b) => a.m_Order != b.m_Order ? a.m_Order.CompareTo(b.m_Order) : order[a].CompareTo(order[b]));
			foreach (var b in list)
			{
				var go = b.m_GameObject;
				if (go == null || go.m_IsAsset || !go.activeInHierarchy) continue;
				Awake(b);
				if (go.activeInHierarchy) Enable(b);
			}
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
				if (c is Behaviour b)
				{
					Disable(b);
					if (b is MonoBehaviour mb) StopAllCoroutines(mb);
				}
			foreach (var child in go.transform.m_Children.ToArray()) DeactivateTree(child.gameObject);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_ActiveSelf == value) return;
			bool was = go.activeInHierarchy;
			go.m_ActiveSelf = value;
			if (go.m_IsAsset || s_Suspend > 0) return;
			bool now = go.activeInHierarchy;
			if (!was && now) ActivateTree(go);
			else if (was && !now) DeactivateTree(go);
		}

		internal static void SetEnabled(Behaviour b, bool value)
		{
			if (b.m_Enabled == value) return;
			b.m_Enabled = value;
			var go = b.m_GameObject;
			if (go == null || go.m_IsAsset || s_Suspend > 0 || !b.m_Awoken) return;
			if (!value) Disable(b);
			else if (go.activeInHierarchy) Enable(b);
		}

		internal static void SetParent(Transform t, Transform parent, bool worldStays)
		{
			if (parent == t.m_Parent) return;
			for (var p = parent; p != null; p = p.m_Parent)
				if (p == t)
				{
					Debug.LogError($"Can't parent '{t.name}' under its own child.");
					return;
				}
			var go = t.gameObject;
			var pos = t.position;
			var rot = t.rotation;
			var scale = t.lossyScale;
			bool was = go.activeInHierarchy;
			var scene = t.root.gameObject.m_Scene;
			if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
			t.m_Parent = parent;
			if (parent != null) parent.m_Children.Add(t);
			else
			{
				go.m_Scene = scene;
				if (!go.m_IsAsset && s_Objects.Remove(go)) s_Objects.Add(go);
			}
			if (worldStays)
			{
				t.position = pos;
				t.rotation = rot;
				var ps = parent != null ? parent.lossyScale : Vector3.one;
				t.m_LocalScale = new Vector3(ps.x != 0f ? scale.x / ps.x : 0f, ps.y != 0f ? scale.y / ps.y : 0f, ps.z != 0f ? scale.z / ps.z : 0f);
			}
			if (go.m_IsAsset || s_Suspend > 0) return;
			bool now = go.activeInHierarchy;
			if (!was && now) ActivateTree(go);
			else if (was && !now) DeactivateTree(go);
		}

		// Attaches without keeping the world pose and without lifecycle calls (used while loading).
		internal static void Attach(Transform t, Transform parent)
		{
			t.m_Parent = parent;
			parent.m_Children.Add(t);
		}

		internal static int RootSiblingIndex(Transform t)
		{
			int i = 0;
			foreach (var go in s_Objects)
			{
				if (go.transform == t) return i;
				if (go.transform.m_Parent == null && go.m_Scene == t.gameObject.m_Scene) i++;
			}
			return 0;
		}

		internal static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null || go.m_IsAsset) return;
			go.transform.root.gameObject.m_Scene = SceneManager.DontDestroyScene;
		}

		internal static List<T> Collect<T>(GameObject go, bool children, bool includeInactive, bool parents)
		{
			var result = new List<T>();
			foreach (var c in Collect(typeof(T), go, children, includeInactive, parents)) result.Add((T)(object)c);
			return result;
		}

		internal static List<Component> Collect(Type type, GameObject go, bool children, bool includeInactive, bool parents)
		{
			var result = new List<Component>();
			if (parents)
			{
				for (var t = go.transform; t != null; t = t.m_Parent)
					if (includeInactive || t.gameObject.activeInHierarchy) AddComponents(type, t.gameObject, result);
			}
			else if (children) Walk(type, go, includeInactive, result);
			else AddComponents(type, go, result);
			return result;
		}

		static void Walk(Type type, GameObject go, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			AddComponents(type, go, result);
			foreach (var child in go.transform.m_Children.ToArray()) Walk(type, child.gameObject, includeInactive, result);
		}

		static void AddComponents(Type type, GameObject go, List<Component> result)
		{
			foreach (var c in go.m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
		}

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains('/'))
			{
				bool rooted = name.StartsWith("/");
				var path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string first = slash < 0 ? path : path.Substring(0, slash), rest = slash < 0 ? "" : path.Substring(slash + 1);
				foreach (var go in s_Objects.ToArray())
				{
					if (go.m_Destroyed || go.name != first || rooted && go.transform.m_Parent != null) continue;
					var t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (var go in s_Objects)
				if (!go.m_Destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		internal static Object FindObjectOfType(Type type)
		{
			var all = FindObjectsOfType(type);
			return all.Count > 0 ? all[0] : null;
		}

		internal static List<Object> FindObjectsOfType(Type type)
		{
			var result = new List<Object>();
			foreach (var go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (var c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
			}
			foreach (var so in s_ScriptableObjects)
				if (!so.m_Destroyed && type.IsInstanceOfType(so)) result.Add(so);
			return result;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			var go = owner.m_GameObject;
			if (owner.m_Destroyed || go == null || go.m_IsAsset || !go.activeInHierarchy)
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{go?.name}' is inactive!");
				return null;
			}
			var c = new Coroutine { m_Owner = owner, m_Root = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Run(c);
			return c;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value)
		{
			var m = FindMethod(owner.GetType(), methodName);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
				return null;
			}
			return Call(owner, m, value) is IEnumerator e ? StartCoroutine(owner, e, methodName) : null;
		}

		static void Run(Coroutine c)
		{
			int steps = 0;
			while (!c.m_Done)
			{
				if (c.m_Stack.Count == 0) { c.m_Done = true; return; }
				var top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					c.m_Done = true;
					return;
				}
				if (c.m_Done) return;
				if (!more)
				{
					c.m_Stack.Pop();
					continue;
				}
				var y = top.Current;
				c.m_WaitFrame = Time.frameCount;
				switch (y)
				{
					case WaitForSeconds w:
						c.m_Wait = Coroutine.Wait.Seconds;
						c.m_WaitUntil = Time.time + w.m_Seconds;
						return;
					case WaitForEndOfFrame _:
						c.m_Wait = Coroutine.Wait.EndOfFrame;
						return;
					case Coroutine r when r != c:
						if (r.m_Done) break;
						c.m_Wait = Coroutine.Wait.Routine;
						c.m_WaitRoutine = r;
						return;
					case AsyncOperation op:
						if (op.m_Done) break;
						c.m_Wait = Coroutine.Wait.Async;
						c.m_WaitAsync = op;
						return;
					case IEnumerator e:
						c.m_Stack.Push(e);
						break;
					default:
						c.m_Wait = Coroutine.Wait.Frame;
						return;
				}
				// A loop that never yields a frame would hang the player loop: let it go on next frame.
				if (++steps > 100000)
				{
					c.m_Wait = Coroutine.Wait.Frame;
					return;
				}
			}
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (var c in s_Coroutines.ToArray())
			{
				if (c.m_Done) continue;
				bool resume = endOfFrame
					? c.m_Wait == Coroutine.Wait.EndOfFrame
					: c.m_Wait switch
					{
						Coroutine.Wait.Frame => Time.frameCount > c.m_WaitFrame,
						Coroutine.Wait.Seconds => Time.frameCount > c.m_WaitFrame && Time.time + 1E-04f >= c.m_WaitUntil,
						Coroutine.Wait.Routine => c.m_WaitRoutine.m_Done,
						Coroutine.Wait.Async => c.m_WaitAsync.m_Done,
						_ => false
					};
				if (resume) Run(c);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void StopCoroutine(MonoBehaviour owner, Coroutine routine)
		{
			if (routine != null && routine.m_Owner == owner) routine.m_Done = true;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (var c in s_Coroutines)
				if (c.m_Owner == owner && c.m_Root == routine) c.m_Done = true;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string methodName)
		{
			foreach (var c in s_Coroutines)
				if (c.m_Owner == owner && c.m_MethodName == methodName) c.m_Done = true;
		}

		internal static void StopAllCoroutines(MonoBehaviour owner)
		{
			foreach (var c in s_Coroutines)
				if (c.m_Owner == owner) c.m_Done = true;
		}

		internal static void Invoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			if (repeatRate >= 0f && repeatRate <= 1E-05f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
			s_Invokes.Add(new InvokeEntry { owner = owner, method = methodName, time = Time.time + Math.Max(0f, time), repeat = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			foreach (var e in s_Invokes)
				if (e.owner == (object)owner && (methodName == null || e.method == methodName)) e.done = true;
		}

		internal static bool IsInvoking(MonoBehaviour owner, string methodName) =>
			s_Invokes.Exists(e => !e.done && e.owner == (object)owner && e.method == methodName);

		static void ProcessInvokes()
		{
			foreach (var e in s_Invokes.ToArray())
			{
				if (e.done || e.owner.m_Destroyed) { e.done = true; continue; }
				if (Time.time + 1E-04f < e.time) continue;
				if (e.repeat > 0f) e.time += e.repeat;
				else e.done = true;
				var m = FindMethod(e.owner.GetType(), e.method);
				if (m == null || m.GetParameters().Length != 0)
				{
					Debug.LogError($"Trying to Invoke method: {e.owner.GetType().Name}.{e.method} couldn't be called.");
					e.done = true;
				}
				else Call(e.owner, m);
			}
			s_Invokes.RemoveAll(e => e.done);
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool broadcast, bool requireReceiver)
		{
			bool received = false;
			var targets = broadcast ? Collect(typeof(MonoBehaviour), go, true, false, false) : Collect(typeof(MonoBehaviour), go, false, true, false);
			foreach (var c in targets)
			{
				if (c.m_Destroyed || !c.gameObject.activeInHierarchy) continue;
				var m = FindMethod(c.GetType(), methodName);
				if (m == null) continue;
				received = true;
				Call(c, m, value);
			}
			if (!received && requireReceiver) Debug.LogError($"SendMessage {methodName} has no receiver!");
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!Object.IsAlive(obj)) return;
			if (obj is GameObject g && g.m_IsAsset || obj is Component c && c.m_GameObject != null && c.m_GameObject.m_IsAsset)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			if (t > 0f) s_DelayedDestroy.Add((obj, Time.time + t));
			else if (!s_DestroyQueue.Contains(obj)) s_DestroyQueue.Add(obj);
		}

		internal static void DestroyImmediate(Object obj)
		{
			if (!Object.IsAlive(obj)) return;
			switch (obj)
			{
				case GameObject go:
					DestroyGameObject(go);
					break;
				case Transform t:
					Debug.LogError($"Can't destroy Transform component of '{t.name}'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
					break;
				case Component c:
					if (c is Behaviour b)
					{
						Disable(b);
						if (b is MonoBehaviour mb) StopAllCoroutines(mb);
						if (b.m_Awoken) Message(b, "OnDestroy");
					}
					c.m_Destroyed = true;
					c.m_GameObject?.m_Components.Remove(c);
					s_BehavioursDirty = true;
					break;
				case ScriptableObject so:
					Message(so, "OnDisable");
					Message(so, "OnDestroy");
					so.m_Destroyed = true;
					s_ScriptableObjects.Remove(so);
					break;
				default:
					obj.m_Destroyed = true;
					break;
			}
		}

		static void DestroyGameObject(GameObject go)
		{
			if (!go.m_IsAsset) DeactivateTree(go);
			var all = new List<GameObject>();
			CollectTree(go, all);
			foreach (var g in all)
				foreach (var c in g.m_Components.ToArray())
					if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed) Message(b, "OnDestroy");
			foreach (var g in all)
			{
				foreach (var c in g.m_Components) c.m_Destroyed = true;
				g.m_Destroyed = true;
			}
			var parent = go.transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(go.transform);
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_BehavioursDirty = true;
		}

		static void CollectTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (var c in go.transform.m_Children) CollectTree(c.gameObject, all);
		}

		static void FlushDestroys()
		{
			for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
				if (Time.time + 1E-04f >= s_DelayedDestroy[i].time)
				{
					if (!s_DestroyQueue.Contains(s_DelayedDestroy[i].obj)) s_DestroyQueue.Add(s_DelayedDestroy[i].obj);
					s_DelayedDestroy.RemoveAt(i);
				}
			while (s_DestroyQueue.Count > 0)
			{
				var o = s_DestroyQueue[0];
				s_DestroyQueue.RemoveAt(0);
				DestroyImmediate(o);
			}
		}

		internal static void Schedule(AsyncOperation op, Action work, int frames = 1) => s_Pending.Add((op, Time.frameCount + frames, work));

		static void RunPending()
		{
			foreach (var p in s_Pending.ToArray())
			{
				if (Time.frameCount < p.frame || p.op != null && p.op.m_IsSceneLoad && !p.op.allowSceneActivation) continue;
				s_Pending.Remove(p);
				try
				{
					p.work?.Invoke();
					p.op?.Complete();
				}
				catch (Exception e) { Debug.LogException(e); }
			}
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 100 && s_StartQueue.Count > 0; pass++)
			{
				var batch = s_StartQueue.ToArray();
				s_StartQueue.Clear();
				Array.Sort(batch, CompareOrder);
				foreach (var b in batch)
				{
					if (b.m_Destroyed || b.m_Started || !b.m_EnabledCalled) continue;
					b.m_Started = true;
					if (Message(b, "Start") is IEnumerator e && b is MonoBehaviour mb && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e, "Start");
				}
			}
		}

		static void Each(string message)
		{
			foreach (var b in Behaviours().ToArray())
			{
				if (b.m_Destroyed || !b.m_EnabledCalled || !b.m_Started) continue;
				var m = FindMethod(b.GetType(), message);
				if (m != null) Call(b, m);
			}
		}

		internal static void Step()
		{
			if (s_Quit) return;
			s_MainThread = Environment.CurrentManagedThreadId;
			while (s_ThreadLogs.TryDequeue(out var log)) Application.RaiseLog(log.text, log.stack, log.type);
			Time.Advance();
			RunPending();
			RunStarts();
			s_FixedAccum += Time.deltaTime;
			float dt = Time.s_DeltaTime;
			while (s_FixedAccum >= Time.fixedDeltaTime)
			{
				s_FixedAccum -= Time.fixedDeltaTime;
				Time.s_DeltaTime = Time.fixedDeltaTime;
				Each("FixedUpdate");
			}
			Time.s_DeltaTime = dt;
			Each("Update");
			ProcessInvokes();
			ResumeCoroutines(false);
			Each("LateUpdate");
			ResumeCoroutines(true);
			FlushDestroys();
			if (Application.s_QuitRequested) Quit();
		}

		internal static void Broadcast(string message, object arg)
		{
			foreach (var b in Behaviours().ToArray())
				if (!b.m_Destroyed && b.m_Awoken && b is MonoBehaviour && b.m_GameObject.activeInHierarchy) Message(b, message, arg);
		}

		internal static void Quit()
		{
			if (s_Quit) return;
			Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			s_Quit = true;
			foreach (var go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.transform.m_Parent == null) DestroyGameObject(go);
			foreach (var so in s_ScriptableObjects.ToArray()) Message(so, "OnDisable");
		}

		internal static void Reset()
		{
			foreach (var go in s_Objects)
			{
				foreach (var c in go.m_Components) c.m_Destroyed = true;
				go.m_Destroyed = true;
			}
			foreach (var so in s_ScriptableObjects) so.m_Destroyed = true;
			s_Objects.Clear();
			s_ScriptableObjects.Clear();
			s_Behaviours.Clear();
			s_StartQueue.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_DelayedDestroy.Clear();
			s_Pending.Clear();
			s_Suspend = s_AssetDepth = 0;
			s_FixedAccum = 0f;
			s_Quit = false;
			s_MainThread = Environment.CurrentManagedThreadId;
			while (s_ThreadLogs.TryDequeue(out _)) { }
			Time.Reset();
			PlayerPrefs.Reset();
			Application.ResetEvents();
			SceneManager.ResetState();
			AssetFiles.Reset();
		}
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
