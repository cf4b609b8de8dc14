// Stand-in for UnityEngine.Object (Unity engine, headless): identity, names, Instantiate and Destroy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;
		/// <summary>
		/// IDs here count up from 1 in creation order, so every object gets a positive ID; Unity
		/// gives newly created objects negative IDs and objects loaded from file positive ones.
		/// </summary>
		readonly int m_InstanceId = s_NextId++;
		internal bool m_Destroyed;

		string m_Name = "";

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string value) { m_Name = value; }
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID() => m_InstanceId;
		public override int GetHashCode() => m_InstanceId;
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !IsAlive(this);
		public override string ToString() => $"{name} ({GetType().FullName})";

		internal static bool IsAlive(Object o) => (object)o != null && !o.m_Destroyed;

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a), aliveB = IsAlive(b);
			if (!aliveA || !aliveB) return aliveA == aliveB;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => IsAlive(o);

		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate(original, parent, false);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Instantiate((Object)original, position, rotation, parent);
		public static Object Instantiate(Object original) => Serializer.Clone(original, null, false, false, default, default);
		public static Object Instantiate(Object original, Transform parent) => Instantiate(original, parent, false);
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) => Serializer.Clone(original, parent, worldPositionStays, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Serializer.Clone(original, null, false, true, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => Serializer.Clone(original, parent, false, true, position, rotation);

		public static void Destroy(Object obj) => Engine.Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);
		public static void DestroyImmediate(Object obj) => Engine.DestroyImmediate(obj);
		/// <summary>
		/// allowDestroyingAssets is ignored here, so this acts like the one-argument
		/// DestroyImmediate; Unity refuses to destroy an asset unless that flag is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => Engine.DestroyImmediate(obj);
		public static void DontDestroyOnLoad(Object target) => Engine.DontDestroyOnLoad(target);

		public static T FindObjectOfType<T>() where T : Object => (T)Engine.FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.FindObjectsOfType(typeof(T)).ConvertAll(o => (T)o).ToArray();
		public static Object[] FindObjectsOfType(Type type) => Engine.FindObjectsOfType(type).ToArray();
	}

	[Flags]
	public enum HideFlags
	{
		None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8,
		DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61
	}
}
