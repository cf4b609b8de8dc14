// Stand-in for UnityEngine.JsonUtility (Unity engine): JSON over System.Text.Json with Unity's field rules — public or
// [SerializeField] instance fields, no properties, no dictionaries; Unity objects as {"instanceID":n}.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		const int MaxDepth = 10;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		public static string ToJson(object obj) => ToJson(obj, false);

		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			using var stream = new MemoryStream();
			using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = prettyPrint, IndentSize = 4, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				WriteObject(w, obj, obj.GetType(), 0);
			return System.Text.Encoding.UTF8.GetString(stream.ToArray());
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (typeof(Object).IsAssignableFrom(type))
				throw new ArgumentException($"Cannot deserialize JSON to new instances of type '{type.Name}.'");
			object obj = Activator.CreateInstance(type, true);
			using var doc = JsonDocument.Parse(json);
			ReadObject(doc.RootElement, ref obj, type, 0);
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
			using var doc = JsonDocument.Parse(json);
			ReadObject(doc.RootElement, ref objectToOverwrite, objectToOverwrite.GetType(), 0);
		}

		static List<FieldInfo> SerializedFields(Type type)
		{
			var chain = new List<Type>();
			for (var t = type; t != null && t != typeof(object) && !(typeof(Object).IsAssignableFrom(t) && t.Namespace == "UnityEngine"); t = t.BaseType)
				chain.Insert(0, t);
			var result = new List<FieldInfo>();
			foreach (var t in chain)
				foreach (var f in t.GetFields(Fields))
					if (!f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSupported(f.FieldType))
						result.Add(f);
			return result;
		}

		static Type ElementType(Type t) =>
			t.IsArray ? (t.GetArrayRank() == 1 ? t.GetElementType() : null)
			: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

		static bool IsSupported(Type t)
		{
			var e = ElementType(t);
			if (e != null) return ElementType(e) == null && IsSupported(e);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t) || t.IsGenericType && !t.IsValueType) return false;
			return t.IsValueType ? !t.IsGenericType : (t.Attributes & TypeAttributes.Serializable) != 0;
		}

		static void WriteObject(Utf8JsonWriter w, object obj, Type type, int depth)
		{
			(obj as ISerializationCallbackReceiver)?.OnBeforeSerialize();
			w.WriteStartObject();
			if (depth <= MaxDepth)
				foreach (var f in SerializedFields(type))
				{
					w.WritePropertyName(f.Name);
					WriteValue(w, f.GetValue(obj), f.FieldType, depth);
				}
			w.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter w, object value, Type t, int depth)
		{
			var e = ElementType(t);
			if (e != null)
			{
				w.WriteStartArray();
				if (value != null)
					foreach (var item in (IEnumerable)value) WriteValue(w, item, e, depth + 1);
				w.WriteEndArray();
			}
			else if (t == typeof(string)) w.WriteStringValue((string)value ?? "");
			else if (t == typeof(bool)) w.WriteBooleanValue((bool)value);
			else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(value));
			else if (t == typeof(float) || t == typeof(double))
			{
				double d = Convert.ToDouble(value);
				if (double.IsFinite(d)) { if (t == typeof(float)) w.WriteNumberValue((float)value); else w.WriteNumberValue(d); }
				else w.WriteNumberValue(0);
			}
			else if (t == typeof(ulong)) w.WriteNumberValue((ulong)value);
			else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(value));
			else if (typeof(Object).IsAssignableFrom(t))
			{
				w.WriteStartObject();
				w.WriteNumber("instanceID", value is Object o && o != null ? o.GetInstanceID() : 0);
				w.WriteEndObject();
			}
			else WriteObject(w, value ?? Activator.CreateInstance(t, true), t, depth + 1);
		}

		static void ReadObject(JsonElement json, ref object obj, Type type, int depth)
		{
			if (json.ValueKind != JsonValueKind.Object || depth > MaxDepth) return;
			foreach (var f in SerializedFields(type))
				if (json.TryGetProperty(f.Name, out var v) && !typeof(Object).IsAssignableFrom(f.FieldType))
					f.SetValue(obj, ReadValue(v, f.FieldType, f.GetValue(obj), depth));
			(obj as ISerializationCallbackReceiver)?.OnAfterDeserialize();
		}

		static object ReadValue(JsonElement v, Type t, object existing, int depth)
		{
			var e = ElementType(t);
			if (e != null)
			{
				return AssetFiles.Collection(v, t, e, item => ReadValue(item, e, null, depth + 1));
			}
			if (typeof(Object).IsAssignableFrom(t)) return existing;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : existing;
			if (t == typeof(bool)) return v.ValueKind == JsonValueKind.True || v.ValueKind != JsonValueKind.False && existing is bool b && b;
			if (t.IsEnum) return v.ValueKind == JsonValueKind.Number ? Enum.ToObject(t, v.GetInt64()) : v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : existing ?? Activator.CreateInstance(t);
			if (t.IsPrimitive)
			{
				if (v.ValueKind != JsonValueKind.Number) return existing ?? Activator.CreateInstance(t);
				if (t == typeof(ulong)) return v.GetUInt64();
				if (t == typeof(float)) return (float)v.GetDouble();
				if (t == typeof(double)) return v.GetDouble();
				return Convert.ChangeType(v.TryGetInt64(out long l) ? l : (long)v.GetDouble(), t);
			}
			object obj = existing ?? Activator.CreateInstance(t, true);
			ReadObject(v, ref obj, t, depth + 1);
			return obj;
		}
	}
}
