// Stand-in for Unity's scene, prefab and asset files (Unity engine, headless): plain JSON under the data folder,
// deserialized as Unity does (serialized fields, references inside the file, asset references by path).
// A scene is an array of root objects; a prefab one object: {"name", "active", "tag", "layer", "components":
// [{"$type": component type, field: value ...}], "children": [...]}. A ScriptableObject asset is {"$type", fields}.
// Values: numbers, strings, bools, enum names, arrays for vectors, "#hex" colours, lists, nested objects ("$type"
// picks a subclass), {"$ref": "Root/Child", "$component": type} for an object of the same file, {"$ref": "#id"}
// for an inline asset marked "$id", and a plain string path under data/ for an asset. A bundle is a folder of
// such files; a bundle file is {"bundle": folder} or {"name", "assets": {name: asset}}.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class AssetFiles
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly Dictionary<(Type, string), Object> s_Art = new Dictionary<(Type, string), Object>();
		static readonly JsonDocumentOptions s_JsonOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		internal static JsonDocument Parse(string text) => JsonDocument.Parse(text, s_JsonOptions);

		internal static void Reset()
		{
			foreach (var o in s_Cache.Values) MarkDestroyed(o);
			s_Cache.Clear();
			s_Art.Clear();
			AssetBundle.s_Loaded.Clear();
		}

		internal static void MarkDestroyed(Object o)
		{
			if ((object)o == null) return;
			o.m_Destroyed = true;
			if (o is GameObject go)
			{
				foreach (var c in go.m_Components) c.m_Destroyed = true;
				foreach (var t in go.transform.m_Children) MarkDestroyed(t.gameObject);
			}
		}

		// A path under the data folder (or absolute), with or without its ".json" ending.
		internal static string DataFile(string path)
		{
			if (string.IsNullOrEmpty(path)) return null;
			var p = Path.IsPathRooted(path) ? path : Path.Combine(Application.s_DataFolder, path);
			if (File.Exists(p)) return Path.GetFullPath(p);
			if (File.Exists(p + ".json")) return Path.GetFullPath(p + ".json");
			return null;
		}

		internal static bool IsArt(Type t) =>
			typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && !t.IsAbstract && t != typeof(GameObject)
			&& !typeof(Component).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t);

		// Art (sprites, textures, clips, materials, fonts...) is a blank placeholder, one per type and name.
		internal static Object Art(Type t, string name)
		{
			if (!s_Art.TryGetValue((t, name), out var art) || !Object.IsAlive(art))
			{
				art = (Object)Activator.CreateInstance(t, true);
				art.name = name;
				s_Art[(t, name)] = art;
			}
			return art;
		}

		// A JSON array as an array or list (type t) of element type e, each item read by read.
		internal static object Collection(JsonElement v, Type t, Type e, Func<JsonElement, object> read)
		{
			var items = new List<object>();
			if (v.ValueKind == JsonValueKind.Array)
				foreach (var item in v.EnumerateArray()) items.Add(read(item));
			if (t.IsArray)
			{
				var array = Array.CreateInstance(e, items.Count);
				for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
				return array;
			}
			var list = (IList)Activator.CreateInstance(t);
			foreach (var item in items) list.Add(item);
			return list;
		}

		internal static Object Pick(Object asset, Type wanted)
		{
			if (wanted == null || wanted.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject go && (typeof(Component).IsAssignableFrom(wanted) || wanted.IsInterface)) return go.GetComponent(wanted);
			return null;
		}

		internal static bool IsCached(string key) => s_Cache.TryGetValue(key, out var o) && Object.IsAlive(o);

		internal static void Forget(string key)
		{
			if (s_Cache.TryGetValue(key, out var o)) MarkDestroyed(o);
			s_Cache.Remove(key);
		}

		internal static void Detach(string key) => s_Cache.Remove(key);

		internal static Object LoadFile(string fullPath, Type wanted)
		{
			if (!s_Cache.TryGetValue(fullPath, out var asset) || !Object.IsAlive(asset))
			{
				using var doc = Parse(File.ReadAllText(fullPath));
				asset = FromJson(doc.RootElement, Path.GetFileNameWithoutExtension(fullPath), fullPath);
			}
			return Pick(asset, wanted);
		}

		internal static Object LoadJson(JsonElement e, string name, string key, Type wanted)
		{
			if (!s_Cache.TryGetValue(key, out var asset) || !Object.IsAlive(asset)) asset = FromJson(e, name, key);
			return Pick(asset, wanted);
		}

		// An asset file: a prefab (a GameObject), or "$type" + fields for a ScriptableObject or another asset type.
		static Object FromJson(JsonElement e, string name, string key)
		{
			if (e.ValueKind != JsonValueKind.Object)
			{
				Debug.LogError($"Data: asset '{key}' is not a JSON object.");
				return null;
			}
			var typeName = Loader.Str(e, "$type");
			Object obj;
			Engine.s_AssetDepth++;
			Engine.s_Suspend++;
			try
			{
				var ctx = new Loader();
				if (typeName == null || typeName == "UnityEngine.GameObject")
				{
					var go = ctx.Build(e, null);
					if (Loader.Str(e, "name") == null) go.name = name;
					s_Cache[key] = go;
					ctx.Fill();
					return go;
				}
				var type = Engine.FindType(typeName);
				if (type == null || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
				{
					Debug.LogError($"Data: asset '{key}' has unknown type '{typeName}'.");
					return null;
				}
				obj = typeof(ScriptableObject).IsAssignableFrom(type) ? Engine.CreateScriptableObject(type, false) : (Object)Activator.CreateInstance(type, true);
				obj.name = Loader.Str(e, "name") ?? name;
				s_Cache[key] = obj;
				ctx.FillObject(obj, e, null);
			}
			finally
			{
				Engine.s_Suspend--;
				Engine.s_AssetDepth--;
			}
			if (obj is ScriptableObject so) Engine.AwakeScriptableObject(so);
			return obj;
		}

		// A scene file: a JSON array of root GameObjects (or {"objects": [...]}). Lifecycle calls are left to the caller.
		internal static List<GameObject> LoadScene(string file)
		{
			using var doc = Parse(File.ReadAllText(file));
			var root = doc.RootElement;
			if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("objects", out var objs)) root = objs;
			var ctx = new Loader();
			Engine.s_Suspend++;
			try
			{
				if (root.ValueKind == JsonValueKind.Array)
					foreach (var e in root.EnumerateArray()) ctx.Build(e, null);
				ctx.Fill();
			}
			finally { Engine.s_Suspend--; }
			return ctx.Roots;
		}
	}

	// One load of a scene, prefab or asset: builds objects first, then sets fields (so references inside the file resolve),
	// then gives unset serialized fields Unity's defaults and blank placeholders for unset component references.
	internal sealed class Loader
	{
		const int PlaceholderDepth = 2;
		internal readonly List<GameObject> Roots = new List<GameObject>();
		readonly List<(Component target, JsonElement json)> m_Components = new List<(Component, JsonElement)>();
		readonly HashSet<(object, string)> m_ExplicitNull = new HashSet<(object, string)>();
		readonly HashSet<object> m_Finished = new HashSet<object>(ReferenceEqualityComparer.Instance);
		readonly Dictionary<string, Object> m_SubAssets = new Dictionary<string, Object>();

		internal static string Str(JsonElement e, string key) =>
			e.ValueKind == JsonValueKind.Object && e.TryGetProperty(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : null;

		internal GameObject Build(JsonElement e, Transform parent)
		{
			bool rect = false;
			e.TryGetProperty("components", out var comps);
			if (comps.ValueKind == JsonValueKind.Array)
				foreach (var c in comps.EnumerateArray())
				{
					var tn = Str(c, "$type");
					if (tn == "UnityEngine.RectTransform" || tn == "RectTransform") rect = true;
				}
			var go = new GameObject(Str(e, "name") ?? "GameObject", rect);
			if (e.TryGetProperty("active", out var active) && active.ValueKind == JsonValueKind.False) go.m_ActiveSelf = false;
			if (Str(e, "tag") is string tag) go.tag = tag;
			if (e.TryGetProperty("layer", out var layer) && layer.ValueKind == JsonValueKind.Number) go.layer = layer.GetInt32();
			if (parent != null) Engine.Attach(go.transform, parent);
			else Roots.Add(go);
			var claimed = new HashSet<Component>(ReferenceEqualityComparer.Instance);
			if (comps.ValueKind == JsonValueKind.Array)
				foreach (var c in comps.EnumerateArray())
				{
					var tn = Str(c, "$type");
					var type = Engine.FindType(tn);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
					{
						Debug.LogWarning($"Data: unknown component type '{tn}' on '{go.name}'.");
						continue;
					}
					Component comp = typeof(Transform).IsAssignableFrom(type) ? go.transform
						: go.m_Components.Find(x => x.GetType() == type && !claimed.Contains(x)) ?? Engine.AddComponent(go, type);
					if (comp == null) continue;
					claimed.Add(comp);
					m_Components.Add((comp, c));
				}
			if (e.TryGetProperty("children", out var children) && children.ValueKind == JsonValueKind.Array)
				foreach (var ch in children.EnumerateArray()) Build(ch, go.transform);
			return go;
		}

		internal void Fill()
		{
			foreach (var (target, json) in m_Components) Populate(target, json);
			foreach (var (target, _) in m_Components.ToArray()) Finish(target, target.gameObject, 0);
			foreach (var (target, _) in m_Components)
				if (target is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
		}

		internal void FillObject(object target, JsonElement json, GameObject owner)
		{
			Populate(target, json);
			Finish(target, owner, 0);
			if (target is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
		}

		static readonly string[] s_RectOrder = { "anchorMin", "anchorMax", "pivot", "sizeDelta" };

		void Populate(object target, JsonElement json)
		{
			if (json.ValueKind != JsonValueKind.Object) return;
			var type = target.GetType();
			var props = new List<JsonProperty>(json.EnumerateObject());
			if (target is RectTransform)
				props.Sort((a, b) => Rank(a.Name).CompareTo(Rank(b.Name)));
			foreach (var p in props)
			{
				if (p.Name.StartsWith("$")) continue;
				if (target is Behaviour b && p.Name == "enabled")
				{
					b.m_Enabled = p.Value.ValueKind != JsonValueKind.False;
					continue;
				}
				if (target is Object && p.Name == "name" && !(target is Component)) continue;
				var f = FindField(type, p.Name);
				try
				{
					if (f != null)
					{
						if (p.Value.ValueKind == JsonValueKind.Null) m_ExplicitNull.Add((target, f.Name));
						f.SetValue(target, Convert(p.Value, f.FieldType, f.GetValue(target)));
						continue;
					}
					// Unity deserializes fields only; this stub also sets a public settable
					// property whose name matches the JSON key.
					var prop = FindProperty(type, p.Name);
					if (prop != null)
					{
						prop.SetValue(target, Convert(p.Value, prop.PropertyType, prop.CanRead && prop.GetIndexParameters().Length == 0 ? prop.GetValue(target) : null));
						continue;
					}
				}
				catch (Exception e) when (!(e is OutOfMemoryException))
				{
					Debug.LogWarning($"Data: can't set {type.Name}.{p.Name}: {e.Message}");
					continue;
				}
				// Unity drops serialized data that matches no field without a message; this stub
				// logs a warning for it.
				Debug.LogWarning($"Data: {type.FullName} has no serialized field '{p.Name}'.");
			}
		}

		static int Rank(string name)
		{
			int i = Array.IndexOf(s_RectOrder, name);
			return i < 0 ? s_RectOrder.Length : i;
		}

		static FieldInfo FindField(Type type, string name)
		{
			foreach (var f in Serializer.Fields(type))
				if (f.Name == name || f.Name == "<" + name + ">k__BackingField") return f;
			return null;
		}

		static PropertyInfo FindProperty(Type type, string name)
		{
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite && p.SetMethod.IsPublic && p.GetIndexParameters().Length == 0) return p;
			}
			return null;
		}

		object Convert(JsonElement v, Type t, object existing)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			t = Nullable.GetUnderlyingType(t) ?? t;
			if (typeof(Object).IsAssignableFrom(t)) return ObjectRef(v, t);
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.String && bool.Parse(v.GetString());
			if (t.IsEnum)
				return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : Enum.Parse(t, v.GetString(), true);
			if (t.IsPrimitive || t == typeof(decimal))
			{
				if (t == typeof(char)) return v.GetString()[0];
				var text = v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
				if (t == typeof(float) || t == typeof(double) || t == typeof(decimal))
					return System.Convert.ChangeType(double.Parse(text, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
				return System.Convert.ChangeType(decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
			}
			if (t == typeof(object) && v.ValueKind != JsonValueKind.Object)
				return v.ValueKind switch
				{
					JsonValueKind.String => v.GetString(),
					JsonValueKind.Number => v.TryGetInt32(out int i) ? i : (object)v.GetDouble(),
					JsonValueKind.True => true,
					JsonValueKind.False => false,
					_ => Convert(v, typeof(List<object>), null)
				};
			var e = Serializer.ElementType(t);
			if (e == null && t.IsInterface && t.IsGenericType && t.GetGenericArguments().Length == 1)
			{
				e = t.GetGenericArguments()[0];
				t = typeof(List<>).MakeGenericType(e);
			}
			if (e != null)
			{
				return AssetFiles.Collection(v, t, e, item => Convert(item, e, null));
			}
			// Dictionaries are read here, although Unity's serializer does not serialize
			// dictionary fields.
			if (t.IsGenericType && (Serializer.IsDictionary(t) || t.GetGenericTypeDefinition() == typeof(IDictionary<,>)))
			{
				var args = t.GetGenericArguments();
				var dict = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
				foreach (var p in v.EnumerateObject())
				{
					object key = args[0] == typeof(string) ? p.Name
						: args[0].IsEnum ? Enum.Parse(args[0], p.Name, true)
						: System.Convert.ChangeType(p.Name, args[0], CultureInfo.InvariantCulture);
					dict[key] = Convert(p.Value, args[1], null);
				}
				return dict;
			}
			if (t.IsValueType) return Struct(v, t, existing);
			if (v.ValueKind != JsonValueKind.Object) throw new FormatException($"expected an object for {t.Name}");
			var actual = t;
			if (Str(v, "$type") is string tn)
			{
				actual = Engine.FindType(tn);
				if (actual == null || !t.IsAssignableFrom(actual)) throw new FormatException($"unknown type '{tn}' for {t.Name}");
			}
			var obj = existing != null && existing.GetType() == actual ? existing : Create(actual);
			Populate(obj, v);
			return obj;
		}

		static object Create(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
		}

		object Struct(JsonElement v, Type t, object existing)
		{
			if (v.ValueKind == JsonValueKind.String && v.GetString().StartsWith("#"))
			{
				var hex = v.GetString().Substring(1);
				if (hex.Length == 6) hex += "FF";
				var n = new List<double>();
				for (int i = 0; i + 1 < hex.Length; i += 2)
				{
					int b = int.Parse(hex.Substring(i, 2), NumberStyles.HexNumber);
					n.Add(t.Name == "Color32" ? b : b / 255.0);
				}
				return Positional(n, t);
			}
			if (v.ValueKind == JsonValueKind.Array)
			{
				var n = new List<double>();
				foreach (var x in v.EnumerateArray()) n.Add(x.GetDouble());
				if (t == typeof(Quaternion) && n.Count == 3) return Quaternion.Euler((float)n[0], (float)n[1], (float)n[2]);
				if (t.Name == "Color" && n.Count == 3) n.Add(1.0);
				return Positional(n, t);
			}
			var box = existing ?? Activator.CreateInstance(t);
			Populate(box, v);
			return box;
		}

		static object Positional(List<double> n, Type t)
		{
			var fields = new List<FieldInfo>(t.GetFields(BindingFlags.Instance | BindingFlags.Public));
			fields.Sort((a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
			if (fields.Count >= n.Count && fields.TrueForAll(f => f.FieldType.IsPrimitive))
			{
				var box = Activator.CreateInstance(t);
				for (int i = 0; i < n.Count; i++) fields[i].SetValue(box, System.Convert.ChangeType(n[i], fields[i].FieldType, CultureInfo.InvariantCulture));
				return box;
			}
			foreach (var ctor in t.GetConstructors())
			{
				var ps = ctor.GetParameters();
				if (ps.Length != n.Count || !Array.TrueForAll(ps, p => p.ParameterType.IsPrimitive)) continue;
				var args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++) args[i] = System.Convert.ChangeType(n[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
				return ctor.Invoke(args);
			}
			throw new FormatException($"can't make {t.Name} from {n.Count} numbers");
		}

		Object ObjectRef(JsonElement v, Type t)
		{
			if (v.ValueKind == JsonValueKind.String) return AssetRef(v.GetString(), t);
			if (v.ValueKind != JsonValueKind.Object) throw new FormatException($"expected a reference for {t.Name}");
			if (Str(v, "$ref") is string path)
				return !path.StartsWith("#") ? SceneRef(path, Str(v, "$component"), t)
					: m_SubAssets.TryGetValue(path.Substring(1), out var sub) && t.IsInstanceOfType(sub) ? sub : null;
			if (Str(v, "$asset") is string asset) return AssetRef(asset, t);
			var type = Str(v, "$type") is string tn ? Engine.FindType(tn) : t;
			if (type == null || !t.IsAssignableFrom(type) || type.IsAbstract || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
				throw new FormatException($"can't make an inline {t.Name}");
			Object obj;
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				Engine.s_AssetDepth++;
				try
				{
					obj = Engine.CreateScriptableObject(type, false);
					obj.name = Str(v, "name") ?? "";
					if (Str(v, "$id") is string id) m_SubAssets[id] = obj;
					FillObject(obj, v, null);
				}
				finally { Engine.s_AssetDepth--; }
				Engine.AwakeScriptableObject((ScriptableObject)obj);
				return obj;
			}
			obj = (Object)Activator.CreateInstance(type, true);
			obj.name = Str(v, "name") ?? "";
			Populate(obj, v);
			return obj;
		}

		static Object AssetRef(string path, Type t)
		{
			var file = AssetFiles.DataFile(path);
			if (file != null)
			{
				var asset = AssetFiles.LoadFile(file, t);
				if (asset == null) Debug.LogWarning($"Data: asset '{path}' is not a {t.Name}.");
				return asset;
			}
			if (AssetFiles.IsArt(t)) return AssetFiles.Art(t, Path.GetFileNameWithoutExtension(path));
			Debug.LogWarning($"Data: asset '{path}' ({t.Name}) not found.");
			return null;
		}

		Object SceneRef(string path, string componentType, Type t)
		{
			// Unity links objects inside a file by file ID; here a path of names is followed
			// instead. The first root whose name matches and that holds the rest of the path is
			// used, so objects of equal name resolve to the first match.
			var parts = path.Split('/');
			GameObject go = null;
			foreach (var r in Roots)
				if (r.name == parts[0])
				{
					var found = parts.Length == 1 ? r.transform : r.transform.Find(path.Substring(parts[0].Length + 1));
					if (found != null) { go = found.gameObject; break; }
				}
			if (go == null)
			{
				Debug.LogWarning($"Data: no object at '{path}'.");
				return null;
			}
			var ct = componentType != null ? Engine.FindType(componentType) : t;
			if (ct == null || ct == typeof(GameObject) || ct == typeof(Object)) return t.IsInstanceOfType(go) ? go : null;
			var c = go.GetComponent(ct);
			if (c == null || !t.IsInstanceOfType(c))
			{
				Debug.LogWarning($"Data: '{path}' has no {ct.Name} for a {t.Name} field.");
				return null;
			}
			return c;
		}

		void Finish(object target, GameObject owner, int depth)
		{
			// Nested serializable objects are completed down to depth 7 here, while Unity's
			// serializer goes ten levels deep.
			if (target == null || depth > 7 || !m_Finished.Add(target)) return;
			foreach (var f in Serializer.Fields(target.GetType()))
			{
				// HideInInspector fields are left as read here, although in Unity that attribute
				// only hides a field in the Inspector and does not change its serialization.
				if (Serializer.IsLibraryType(f.DeclaringType) || m_ExplicitNull.Contains((target, f.Name)) || f.IsDefined(typeof(HideInInspector), false)) continue;
				var ft = f.FieldType;
				var v = f.GetValue(target);
				if (typeof(Object).IsAssignableFrom(ft))
				{
					if (v == null && ((object)owner != null || Engine.s_AssetDepth > 0))
					{
						// Unity leaves an unassigned object reference null. This stub gives it a
						// new blank GameObject, or one carrying the field's component type, named
						// after the field. The object is parented under the owner, or added as a
						// root when there is none, down to PlaceholderDepth levels.
						var ph = Placeholder(owner, ft, f.Name, depth);
						if (ph != null) f.SetValue(target, ph);
					}
				}
				else if (v == null)
				{
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (Serializer.ElementType(ft) != null || Serializer.IsDictionary(ft)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (ft.IsClass && !ft.IsAbstract && ft != typeof(object) && (ft.Attributes & TypeAttributes.Serializable) != 0 && !ft.IsGenericTypeDefinition)
					{
						var o = Create(ft);
						f.SetValue(target, o);
						Finish(o, owner, depth + 1);
					}
				}
				else if (v is IList list && !(v is Array a && a.GetType().GetElementType().IsPrimitive))
				{
					foreach (var item in list)
						if (IsPlain(item)) Finish(item, owner, depth + 1);
				}
				else if (IsPlain(v)) Finish(v, owner, depth + 1);
			}
		}

		static bool IsPlain(object v) =>
			v != null && !(v is Object) && !(v is string) && v.GetType().IsClass && (v.GetType().Attributes & TypeAttributes.Serializable) != 0
			&& !Serializer.IsLibraryType(v.GetType()) && !(v is IEnumerable);

		Object Placeholder(GameObject owner, Type ft, string name, int depth)
		{
			if (depth >= PlaceholderDepth) return null;
			bool isGo = ft == typeof(GameObject);
			if (!isGo && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour)))
				return null;
			var go = new GameObject(name, ft == typeof(RectTransform) || (object)owner != null && owner.transform is RectTransform);
			if ((object)owner != null) Engine.Attach(go.transform, owner.transform);
			else Roots.Add(go);
			if (isGo) return go;
			if (typeof(Transform).IsAssignableFrom(ft)) return go.transform;
			var c = Engine.AddComponent(go, ft);
			if (c != null) Finish(c, go, depth + 1);
			return c;
		}
	}
}
