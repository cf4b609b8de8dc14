// Stand-in for TinyJSON's Variant tree (ProxyObject, ProxyArray, ProxyString, ProxyNumber, ProxyBoolean).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace TinyJSON
{
	public abstract class Variant
	{
		public virtual Variant this[string key]
		{
			get => throw new InvalidCastException("Cannot index " + GetType().Name + " by key.");
			set => throw new InvalidCastException("Cannot index " + GetType().Name + " by key.");
		}

		public virtual Variant this[int index]
		{
			get => throw new InvalidCastException("Cannot index " + GetType().Name + " by position.");
			set => throw new InvalidCastException("Cannot index " + GetType().Name + " by position.");
		}

		public T Make<T>()
		{
			JSON.MakeInto(this, out T item);
			return item;
		}

		/// <summary>The held value: Dictionary&lt;string, Variant&gt;, List&lt;Variant&gt;, string, int/long/double, bool.</summary>
		public abstract object GetValue();

		// Primitive conversions; numbers and strings convert into each other, as TinyJSON does.
		internal virtual object ToPrimitive(Type type) => throw new InvalidCastException("Cannot convert " + GetType().Name + " to " + type.Name + ".");

		T To<T>() => (T)ToPrimitive(typeof(T));

		public static implicit operator bool(Variant v) => v.To<bool>();
		public static implicit operator int(Variant v) => v.To<int>();
		public static implicit operator long(Variant v) => v.To<long>();
		public static implicit operator float(Variant v) => v.To<float>();
		public static implicit operator double(Variant v) => v.To<double>();
		public static implicit operator string(Variant v) => v?.ToString();
	}

	public sealed class ProxyObject : Variant, IEnumerable<KeyValuePair<string, Variant>>
	{
		readonly Dictionary<string, Variant> m_Dict = new Dictionary<string, Variant>();

		public override Variant this[string key]
		{
			get => m_Dict[key];
			set => m_Dict[key] = value;
		}

		public int Count => m_Dict.Count;
		public Dictionary<string, Variant>.KeyCollection Keys => m_Dict.Keys;
		public bool ContainsKey(string key) => m_Dict.ContainsKey(key);
		public bool TryGetValue(string key, out Variant value) => m_Dict.TryGetValue(key, out value);
		public override object GetValue() => m_Dict;

		/// <summary>Walks nested objects by the keys; null when a key is absent or a step is not an object.</summary>
		public Variant GetValueForKeys(params string[] keys)
		{
			Variant current = this;
			foreach (var key in keys)
			{
				if (!(current is ProxyObject obj) || !obj.m_Dict.TryGetValue(key, out current))
					return null;
			}
			return current;
		}

		public IEnumerator<KeyValuePair<string, Variant>> GetEnumerator() => m_Dict.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		public override string ToString() => JSON.DumpVariant(this);
	}

	public sealed class ProxyArray : Variant, IEnumerable<Variant>
	{
		internal readonly List<Variant> m_List = new List<Variant>();

		public override Variant this[int index]
		{
			get => m_List[index];
			set => m_List[index] = value;
		}

		public int Count => m_List.Count;
		public override object GetValue() => m_List;
		public IEnumerator<Variant> GetEnumerator() => m_List.GetEnumerator();
		IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
		public override string ToString() => JSON.DumpVariant(this);
	}

	public sealed class ProxyString : Variant
	{
		readonly string m_Value;
		public ProxyString(string value) { m_Value = value; }
		public override object GetValue() => m_Value;
		public override string ToString() => m_Value;

		internal override object ToPrimitive(Type type)
		{
			if (type == typeof(char) && m_Value.Length == 1) return m_Value[0];
			return Convert.ChangeType(m_Value, type, CultureInfo.InvariantCulture);
		}
	}

	public sealed class ProxyNumber : Variant
	{
		// The number's text as written, so integers of any size keep their exact value.
		readonly string m_Text;
		public ProxyNumber(string text) { m_Text = text; }
		/// <summary>An int when the number fits one (save data casts back with (int)), else a long, else a double.</summary>
		public override object GetValue()
		{
			if (long.TryParse(m_Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var l))
				return l >= int.MinValue && l <= int.MaxValue ? (int)l : (object)l;
			return double.Parse(m_Text, CultureInfo.InvariantCulture);
		}
		public override string ToString() => m_Text;

		internal override object ToPrimitive(Type type)
		{
			if (type == typeof(string)) return m_Text;
			if (type == typeof(decimal)) return decimal.Parse(m_Text, NumberStyles.Float, CultureInfo.InvariantCulture);
			if (type == typeof(ulong) && ulong.TryParse(m_Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var u)) return u;
			return Convert.ChangeType(GetValue(), type, CultureInfo.InvariantCulture);
		}
	}

	public sealed class ProxyBoolean : Variant
	{
		readonly bool m_Value;
		public ProxyBoolean(bool value) { m_Value = value; }
		public override object GetValue() => m_Value;
		public override string ToString() => m_Value ? "true" : "false";
		internal override object ToPrimitive(Type type) => type == typeof(string) ? ToString() : Convert.ChangeType(m_Value, type, CultureInfo.InvariantCulture);
	}
}
