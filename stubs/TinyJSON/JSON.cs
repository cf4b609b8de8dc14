// Stand-in for TinyJSON's JSON/Decoder/Encoder: text is read and written with System.Text.Json, objects by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace TinyJSON
{
	public static class JSON
	{
		internal const string TypeHintKey = "@type";
		const BindingFlags InstanceMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly JsonDocumentOptions s_ReadOptions = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		/// <summary>Parses JSON text; malformed text gives null.</summary>
		public static Variant Load(string json)
		{
			if (json == null) throw new ArgumentNullException(nameof(json));
			try
			{
				using (var doc = JsonDocument.Parse(json, s_ReadOptions))
					return FromElement(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static Variant FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var obj = new ProxyObject();
					foreach (var p in e.EnumerateObject()) obj[p.Name] = FromElement(p.Value);
					return obj;
				case JsonValueKind.Array:
					var arr = new ProxyArray();
					foreach (var item in e.EnumerateArray()) arr.m_List.Add(FromElement(item));
					return arr;
				case JsonValueKind.String: return new ProxyString(e.GetString());
				case JsonValueKind.Number: return new ProxyNumber(e.GetRawText());
				case JsonValueKind.True: return new ProxyBoolean(true);
				case JsonValueKind.False: return new ProxyBoolean(false);
				default: return null;
			}
		}

		public static string Dump(object data) => Dump(data, EncoderOptions.Default);
		public static string Dump(object data, EncoderOptions options) => Encoder.Encode(data, options);
		public static string DumpVariant(Variant data) => Encoder.Encode(data, EncoderOptions.Default);

		public static void MakeInto<T>(Variant data, out T item)
		{
			if (data == null) throw new NullReferenceException("No JSON value to make a " + typeof(T).Name + " from.");
			item = (T)Decode(data, typeof(T));
		}

		// AOT registration hints: nothing to do where code is not compiled ahead of time.
		public static void SupportTypeForAOT<T>() { }
		public static void SupportDecodeType<T>() { }
		public static void SupportDecodeList<T>() { }
		public static void SupportDecodeArray<T>() { }
		public static void SupportDecodeDictionary<TKey, TValue>() { }

		internal static bool IsIgnoredField(FieldInfo f) => f.IsStatic || f.IsLiteral || f.Name.StartsWith("<");

		/// <summary>The type's instance fields and properties, base class first.</summary>
		internal static IEnumerable<MemberInfo> Members(Type type)
		{
			var chain = new List<Type>();
			for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
			foreach (var t in chain)
			{
				foreach (var f in t.GetFields(InstanceMembers))
					if (!IsIgnoredField(f)) yield return f;
				foreach (var p in t.GetProperties(InstanceMembers))
					if (p.GetIndexParameters().Length == 0) yield return p;
			}
		}

		internal static string KeyOf(MemberInfo m) => m.GetCustomAttribute<AliasAttribute>(true)?.alias ?? m.Name;

		static readonly Dictionary<string, Type> s_HintTypes = new Dictionary<string, Type>();

		static Type FindType(string name)
		{
			lock (s_HintTypes)
			{
				if (s_HintTypes.TryGetValue(name, out var found)) return found;
				found = Type.GetType(name);
				if (found == null)
					foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
						if ((found = asm.GetType(name)) != null) break;
				return s_HintTypes[name] = found;
			}
		}

		static object Decode(Variant data, Type type)
		{
			if (typeof(Variant).IsAssignableFrom(type))
				return type.IsInstanceOfType(data) ? data : throw new InvalidCastException("Expected " + type.Name + ", found " + data?.GetType().Name + ".");
			var underlying = Nullable.GetUnderlyingType(type);
			if (data == null) return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
			if (underlying != null) type = underlying;

			if (type == typeof(object)) return ToPlain(data);
			if (type.IsEnum)
				return data is ProxyNumber ? Enum.ToObject(type, (long)data) : Enum.Parse(type, data.ToString(), true);
			if (type == typeof(string)) return data is ProxyObject || data is ProxyArray ? throw new InvalidCastException("Expected a string.") : data.ToString();
			if (type.IsPrimitive || type == typeof(decimal)) return data.ToPrimitive(type);
			if (type == typeof(DateTime)) return DateTime.Parse(data.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			if (type == typeof(DateTimeOffset)) return DateTimeOffset.Parse(data.ToString(), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			if (type == typeof(TimeSpan)) return TimeSpan.Parse(data.ToString(), CultureInfo.InvariantCulture);
			if (type == typeof(Guid)) return Guid.Parse(data.ToString());

			if (type.IsArray)
			{
				var items = AsArray(data);
				var array = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) array.SetValue(Decode(items[i], type.GetElementType()), i);
				return array;
			}

			var dictTypes = GenericArgs(type, typeof(IDictionary<,>));
			if (dictTypes != null)
			{
				var dict = (IDictionary)Activator.CreateInstance(type.IsInterface ? typeof(Dictionary<,>).MakeGenericType(dictTypes) : type, true);
				if (!(data is ProxyObject obj)) throw new InvalidCastException("Expected an object for " + type.Name + ".");
				foreach (var pair in obj)
					dict[DecodeKey(pair.Key, dictTypes[0])] = Decode(pair.Value, dictTypes[1]);
				return dict;
			}

			var itemType = GenericArgs(type, typeof(ICollection<>));
			if (itemType == null && type.IsInterface) itemType = GenericArgs(type, typeof(IEnumerable<>));
			if (itemType != null)
			{
				var listType = type.IsInterface ? typeof(List<>).MakeGenericType(itemType) : type;
				var list = Activator.CreateInstance(listType, true);
				var add = listType.GetMethod("Add", new[] { itemType[0] });
				foreach (var item in AsArray(data)) add.Invoke(list, new[] { Decode(item, itemType[0]) });
				return list;
			}

			return DecodeObject(data, type);
		}

		static object DecodeObject(Variant data, Type type)
		{
			if (!(data is ProxyObject obj)) throw new InvalidCastException("Expected an object for " + type.Name + ".");
			if (obj.TryGetValue(TypeHintKey, out var hint) && hint is ProxyString)
			{
				var hinted = FindType(hint.ToString());
				if (hinted != null && type.IsAssignableFrom(hinted)) type = hinted;
			}
			if (type.IsAbstract || type.IsInterface) throw new InvalidCastException("Cannot make an instance of " + type.Name + " without a type hint.");

			object instance = typeof(UnityEngine.ScriptableObject).IsAssignableFrom(type)
				? UnityEngine.ScriptableObject.CreateInstance(type)
				: Activator.CreateInstance(type, true);

			foreach (var m in Members(type))
			{
				if (m.IsDefined(typeof(ExcludeAttribute), true)) continue;
				bool include = m.IsDefined(typeof(IncludeAttribute), true);
				if (!obj.TryGetValue(KeyOf(m), out var value)) continue;
				if (m is FieldInfo f)
				{
					if (f.IsPublic || include) f.SetValue(instance, Decode(value, f.FieldType));
				}
				else if (include && m is PropertyInfo p && p.SetMethod != null)
					p.SetValue(instance, Decode(value, p.PropertyType));
			}

			var chain = new List<Type>();
			for (var t = type; t != null; t = t.BaseType) chain.Insert(0, t);
			var called = new HashSet<MethodInfo>();
			foreach (var t in chain)
				foreach (var method in t.GetMethods(InstanceMembers))
				{
					// An override of a marked virtual method is one call, not two.
					if (!method.IsDefined(typeof(AfterDecodeAttribute), true) || !called.Add(method.GetBaseDefinition())) continue;
					var args = method.GetParameters().Length == 0 ? null : new object[] { obj };
					method.Invoke(instance, args);
				}
			return instance;
		}

		static List<Variant> AsArray(Variant data) =>
			data is ProxyArray arr ? arr.m_List : throw new InvalidCastException("Expected an array, found " + data.GetType().Name + ".");

		static object DecodeKey(string key, Type type)
		{
			if (type == typeof(string)) return key;
			if (type.IsEnum) return Enum.Parse(type, key, true);
			return Convert.ChangeType(key, type, CultureInfo.InvariantCulture);
		}

		static Type[] GenericArgs(Type type, Type generic)
		{
			if (type.IsGenericType && type.GetGenericTypeDefinition() == generic) return type.GetGenericArguments();
			foreach (var i in type.GetInterfaces())
				if (i.IsGenericType && i.GetGenericTypeDefinition() == generic) return i.GetGenericArguments();
			return null;
		}

		/// <summary>Plain .NET form: Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, int/long/double, bool.</summary>
		static object ToPlain(Variant data)
		{
			switch (data)
			{
				case null: return null;
				case ProxyObject obj:
					var dict = new Dictionary<string, object>();
					foreach (var pair in obj) dict[pair.Key] = ToPlain(pair.Value);
					return dict;
				case ProxyArray arr: return arr.m_List.ConvertAll(ToPlain);
				default: return data.GetValue();
			}
		}
	}

	public static class Encoder
	{
		static readonly JavaScriptEncoder s_TextEncoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;

		public static string Encode(object data, EncoderOptions options)
		{
			var writerOptions = new JsonWriterOptions
			{
				Indented = (options & EncoderOptions.PrettyPrint) != 0,
				IndentCharacter = '\t',
				IndentSize = 1,
				Encoder = s_TextEncoder,
				SkipValidation = true,
			};
			using (var stream = new MemoryStream())
			{
				using (var writer = new Utf8JsonWriter(stream, writerOptions))
					new Writer(writer, options).Write(data, data?.GetType(), false);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		sealed class Writer
		{
			readonly Utf8JsonWriter m_Out;
			readonly EncoderOptions m_Options;
			readonly HashSet<object> m_Open = new HashSet<object>(ReferenceEqualityComparer.Instance);

			public Writer(Utf8JsonWriter output, EncoderOptions options)
			{
				m_Out = output;
				m_Options = options;
			}

			bool Has(EncoderOptions flag) => (m_Options & flag) != 0;

			public void Write(object value, Type declared, bool typeHint)
			{
				switch (value)
				{
					case null: m_Out.WriteNullValue(); return;
					case Variant v: WriteVariant(v); return;
					case string s: m_Out.WriteStringValue(s); return;
					case char c: m_Out.WriteStringValue(c.ToString()); return;
					case bool b: m_Out.WriteBooleanValue(b); return;
					case Enum e: m_Out.WriteStringValue(e.ToString()); return;
					case float f when float.IsFinite(f): m_Out.WriteNumberValue(f); return;
					case double d when double.IsFinite(d): m_Out.WriteNumberValue(d); return;
					// JSON has no NaN or infinity; they are written as strings, which decode back.
					case float f: m_Out.WriteStringValue(f.ToString(CultureInfo.InvariantCulture)); return;
					case double d: m_Out.WriteStringValue(d.ToString(CultureInfo.InvariantCulture)); return;
					case decimal m: m_Out.WriteNumberValue(m); return;
					case ulong ul: m_Out.WriteNumberValue(ul); return;
					case DateTime dt: m_Out.WriteStringValue(dt.ToString("o", CultureInfo.InvariantCulture)); return;
					case DateTimeOffset dto: m_Out.WriteStringValue(dto.ToString("o", CultureInfo.InvariantCulture)); return;
					case TimeSpan ts: m_Out.WriteStringValue(ts.ToString("c", CultureInfo.InvariantCulture)); return;
					case Guid g: m_Out.WriteStringValue(g.ToString()); return;
				}
				if (value.GetType().IsPrimitive)
				{
					m_Out.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
					return;
				}
				// A reference that is already being written would loop forever: it is written as null.
				if (!value.GetType().IsValueType && !m_Open.Add(value))
				{
					m_Out.WriteNullValue();
					return;
				}
				try
				{
					if (value is IDictionary dict) WriteDictionary(dict);
					else if (value is IEnumerable list) WriteList(list);
					else WriteObject(value, declared, typeHint);
				}
				finally
				{
					m_Open.Remove(value);
				}
			}

			void WriteVariant(Variant v)
			{
				switch (v)
				{
					case ProxyObject obj:
						m_Out.WriteStartObject();
						foreach (var pair in obj)
						{
							m_Out.WritePropertyName(pair.Key);
							WriteVariant(pair.Value);
						}
						m_Out.WriteEndObject();
						return;
					case ProxyArray arr:
						m_Out.WriteStartArray();
						foreach (var item in arr) WriteVariant(item);
						m_Out.WriteEndArray();
						return;
					case ProxyNumber n: m_Out.WriteRawValue(n.ToString(), true); return;
					case ProxyBoolean b: m_Out.WriteBooleanValue((bool)b); return;
					case null: m_Out.WriteNullValue(); return;
					default: m_Out.WriteStringValue(v.ToString()); return;
				}
			}

			void WriteDictionary(IDictionary dict)
			{
				var valueType = dict.GetType().IsGenericType ? dict.GetType().GetGenericArguments()[^1] : typeof(object);
				m_Out.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					if (entry.Value == null && Has(EncoderOptions.HideNulls)) continue;
					m_Out.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					Write(entry.Value, valueType, false);
				}
				m_Out.WriteEndObject();
			}

			void WriteList(IEnumerable list)
			{
				var itemType = list.GetType().IsArray ? list.GetType().GetElementType()
					: list.GetType().IsGenericType ? list.GetType().GetGenericArguments()[0] : typeof(object);
				m_Out.WriteStartArray();
				foreach (var item in list) Write(item, itemType, false);
				m_Out.WriteEndArray();
			}

			void WriteObject(object value, Type declared, bool typeHint)
			{
				var type = value.GetType();
				bool attributes = !Has(EncoderOptions.NoAttributes);
				m_Out.WriteStartObject();
				// A declared abstract type or interface could not be made again without the hint, so it always gets one.
				bool hint = typeHint || Has(EncoderOptions.UseTypeHints) || declared == null || declared.IsAbstract || declared.IsInterface;
				if (hint && type != declared && declared != null)
					m_Out.WriteString(JSON.TypeHintKey, type.FullName);
				foreach (var m in JSON.Members(type))
				{
					bool include = attributes && m.IsDefined(typeof(IncludeAttribute), true);
					if (attributes && m.IsDefined(typeof(ExcludeAttribute), true)) continue;
					object memberValue;
					Type memberType;
					if (m is FieldInfo f)
					{
						if (!(f.IsPublic || include || Has(EncoderOptions.EncodePrivateFields))) continue;
						memberValue = f.GetValue(value);
						memberType = f.FieldType;
					}
					else
					{
						var p = (PropertyInfo)m;
						if (!include || Has(EncoderOptions.DisableProperties) || p.GetMethod == null) continue;
						memberValue = p.GetValue(value);
						memberType = p.PropertyType;
					}
					if (memberValue == null && Has(EncoderOptions.HideNulls)) continue;
					m_Out.WritePropertyName(attributes ? JSON.KeyOf(m) : m.Name);
					Write(memberValue, memberType, attributes && m.IsDefined(typeof(TypeHintAttribute), true));
				}
				m_Out.WriteEndObject();
			}
		}
	}
}
