// Stand-in for Unity's serializer (Unity engine, headless): which fields are serialized, and Instantiate as a deep copy
// that re-points references inside the copied hierarchy to the copies.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serializer
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();
		static readonly object Skip = new object();

		internal static bool IsCoreType(Type t) =>
			t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
			|| t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);

		// Types of the stand-in libraries keep their serialized state in private fields and auto-properties: all their fields count.
		internal static bool IsLibraryType(Type t)
		{
			var ns = t.Namespace ?? "";
			return ns == "UnityEngine" || ns.StartsWith("UnityEngine.") || ns == "TMPro" || ns.StartsWith("DG.") || ns.StartsWith("Spine")
				|| ns == "HutongGames.PlayMaker" || t.Name == "PlayMakerFSM";
		}

		// Unity's rule: public or [SerializeField] instance fields, not [NonSerialized], not readonly, of a serializable type.
		internal static FieldInfo[] Fields(Type type) => s_Fields.GetOrAdd(type, ty =>
		{
			var chain = new List<Type>();
			for (var t = ty; t != null && t != typeof(object) && !IsCoreType(t); t = t.BaseType) chain.Insert(0, t);
			var result = new List<FieldInfo>();
			foreach (var t in chain)
			{
				bool all = IsLibraryType(t);
				foreach (var f in t.GetFields(Declared))
					if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (all || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						&& IsSerializable(f.FieldType))
						result.Add(f);
			}
			return result.ToArray();
		});

		internal static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		internal static bool IsDictionary(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>);

		/// <summary>
		/// Unity's serializer stores no Dictionary, no nested list or array, no struct lacking
		/// [Serializable], and no field typed object, interface or a non-Object abstract class
		/// unless it is marked SerializeReference. This stub accepts all of these, so Instantiate
		/// copies fields of those types here, while Unity would not copy them.
		/// </summary>
		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t == typeof(Type) || typeof(MemberInfo).IsAssignableFrom(t)) return false;
			var e = ElementType(t);
			if (e != null) return IsSerializable(e);
			if (IsDictionary(t)) return IsSerializable(t.GetGenericArguments()[0]) && IsSerializable(t.GetGenericArguments()[1]);
			if (t.IsValueType) return true;
			if (t == typeof(object) || t.IsInterface || t.IsAbstract) return true;
			if (t.IsGenericType && t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			return IsPlainSerializable(t);
		}

		static bool IsPlainSerializable(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0 || IsLibraryType(t);

		internal static Object Clone(Object original, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			switch (original)
			{
				case GameObject go:
					return CloneTree(go, parent, worldStays, hasPose, pos, rot, null);
				case Component c:
					Component match = null;
					CloneTree(c.gameObject, parent, worldStays, hasPose, pos, rot, map => match = (Component)map[c]);
					return match;
				case ScriptableObject so:
				{
					var copy = Engine.CreateScriptableObject(so.GetType(), false);
					CopyFields(so, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
					copy.name = so.name + "(Clone)";
					Engine.AwakeScriptableObject(copy);
					return copy;
				}
				default:
				{
					var copy = (Object)Activator.CreateInstance(original.GetType(), true);
					for (var t = original.GetType(); t != null && t != typeof(Object); t = t.BaseType)
						foreach (var f in t.GetFields(Declared))
							if (!f.IsInitOnly) f.SetValue(copy, f.GetValue(original));
					copy.name = original.name + "(Clone)";
					return copy;
				}
			}
		}

		static GameObject CloneTree(GameObject src, Transform parent, bool worldStays, bool hasPose, Vector3 pos, Quaternion rot, Action<Dictionary<object, object>> onMap)
		{
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root;
			Engine.s_Suspend++;
			try
			{
				root = CopyObjects(src, map);
				foreach (var pair in new List<KeyValuePair<object, object>>(map))
					if (pair.Key is Component c && !(c is Transform))
					{
						CopyFields(c, pair.Value, map);
						if (c is Behaviour b) ((Behaviour)pair.Value).m_Enabled = b.m_Enabled;
					}
				root.name = src.name + "(Clone)";
				var st = src.transform;
				var rt = root.transform;
				if (parent != null)
				{
					Engine.SetParent(rt, parent, false);
					if (worldStays)
					{
						rt.position = st.position;
						rt.rotation = st.rotation;
					}
				}
				if (hasPose)
				{
					rt.position = pos;
					rt.rotation = rot;
				}
				onMap?.Invoke(map);
			}
			finally { Engine.s_Suspend--; }
			foreach (var v in map.Values)
				if (v is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
			Engine.ActivateTree(root);
			return root;
		}

		static GameObject CopyObjects(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, src.transform is RectTransform)
			{
				m_ActiveSelf = src.m_ActiveSelf, tag = src.tag, layer = src.layer
			};
			map[src] = go;
			var st = src.transform;
			var t = go.transform;
			map[st] = t;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			if (st is RectTransform sr && t is RectTransform tr)
			{
				tr.anchorMin = sr.anchorMin;
				tr.anchorMax = sr.anchorMax;
				tr.sizeDelta = sr.sizeDelta;
				tr.pivot = sr.pivot;
				tr.anchoredPosition3D = sr.anchoredPosition3D;
			}
			else t.m_LocalPosition = st.m_LocalPosition;
			foreach (var c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				var existing = go.GetComponent(c.GetType());
				map[c] = existing != null && existing.GetType() == c.GetType() && !map.ContainsValue(existing)
					? existing : Engine.AddComponent(go, c.GetType());
			}
			foreach (var child in st.m_Children)
			{
				var copy = CopyObjects(child.gameObject, map);
				Engine.Attach(copy.transform, t);
			}
			return go;
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (var f in Fields(src.GetType()))
			{
				var v = CopyValue(f.GetValue(src), map);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Array a)
			{
				if (a.Rank != 1) return Skip;
				var copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++)
				{
					var e = CopyValue(a.GetValue(i), map);
					if (e != Skip) copy.SetValue(e, i);
				}
				return copy;
			}
			if (ElementType(t) != null)
			{
				if (!IsSerializable(t)) return Skip;
				var list = (IList)Activator.CreateInstance(t);
				map[v] = list;
				foreach (var item in (IList)v)
				{
					var e = CopyValue(item, map);
					list.Add(e == Skip ? null : e);
				}
				return list;
			}
			if (IsDictionary(t))
			{
				if (!IsSerializable(t)) return Skip;
				var dict = (IDictionary)Activator.CreateInstance(t);
				map[v] = dict;
				foreach (DictionaryEntry entry in (IDictionary)v)
				{
					var e = CopyValue(entry.Value, map);
					dict[entry.Key] = e == Skip ? null : e;
				}
				return dict;
			}
			if (t.IsValueType)
			{
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(KeyValuePair<,>)) return v;
				object boxed = v;
				foreach (var f in Fields(t))
					if (!f.FieldType.IsValueType || !f.FieldType.IsPrimitive)
					{
						var fv = CopyValue(f.GetValue(v), map);
						if (fv != Skip) f.SetValue(boxed, fv);
					}
				return boxed;
			}
			if (!IsPlainSerializable(t) || t.IsGenericType && t.Namespace != null && t.Namespace.StartsWith("System")) return Skip;
			object obj;
			try { obj = Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { obj = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
			// The copy is recorded before its fields are filled, so shared references and cycles
			// lead to a single copy. Unity instead serializes plain classes inline: each reference
			// gets its own copy, a null field comes back as a new instance, and nesting stops at a
			// depth limit.
			map[v] = obj;
			CopyFields(v, obj, map);
			return obj;
		}
	}
}
