// Stand-in for UnityEngine.GameObject (Unity engine, headless): components, activation and lookup.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal SceneData m_Scene;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Components.Add(new Transform { m_GameObject = this });
			Engine.Register(this);
			if (components != null)
				foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool rectTransform)
		{
			this.name = name;
			m_Components.Add(rectTransform ? new RectTransform { m_GameObject = this } : new Transform { m_GameObject = this });
			Engine.Register(this);
		}

		public Transform transform => (Transform)m_Components[0];
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is kept as the tag here, whereas Unity throws when the tag is not defined in
		/// the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is kept as the layer here, whereas Unity accepts only 0 to 31 and logs an error
		/// for other values.
		/// </summary>
		public int layer { get; set; }
		public Scene scene => new Scene(transform.root.gameObject.m_Scene);
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy => m_ActiveSelf && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => Engine.SetActive(this, value);
		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.AddComponent(this, type);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in m_Components)
				if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>() => Engine.Collect<T>(this, false, true, false).ToArray();
		public Component[] GetComponents(Type type) => Engine.Collect(type, this, false, true, false).ToArray();
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var all = Engine.Collect<T>(this, true, includeInactive, false);
			return all.Count > 0 ? all[0] : default;
		}
		public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			var all = Engine.Collect(type, this, true, includeInactive, false);
			return all.Count > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Engine.Collect<T>(this, true, includeInactive, false).ToArray();
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => Engine.Collect(type, this, true, includeInactive, false).ToArray();
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public T GetComponentInParent<T>()
		{
			var all = Engine.Collect<T>(this, false, false, true);
			return all.Count > 0 ? all[0] : default;
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => Engine.Collect<T>(this, false, includeInactive, true).ToArray();

		public void SendMessage(string methodName) => Engine.SendMessage(this, methodName, null, false, true);
		public void SendMessage(string methodName, object value) => Engine.SendMessage(this, methodName, value, false, true);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.SendMessage(this, methodName, null, false, options == SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.SendMessage(this, methodName, value, false, options == SendMessageOptions.RequireReceiver);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Engine.SendMessage(this, methodName, parameter, true, options == SendMessageOptions.RequireReceiver);

		public static GameObject Find(string name) => Engine.Find(name);
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
