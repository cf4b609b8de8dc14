using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using TinyJSON;
using UnityEngine;

public static class GeneralUtils
{
	/// <summary>
	/// Generic dictionary to string method that acts like 'toString' overridden method.
	/// </summary>
	/// <param name="items">Items.</param>
	/// <param name="format">Format.</param>
	/// <typeparam name="TKey">The 1st type parameter.</typeparam>
	/// <typeparam name="TValue">The 2nd type parameter.</typeparam>
	public static string DicToString<TKey, TValue>(this IDictionary<TKey, TValue> items, string format)
	{
        // An empty format falls back to key='value' pairs, each followed by a space, giving a='1'
        // b='2' with a trailing space.
        format = string.IsNullOrEmpty(format) ? "{0}='{1}' " : format;
        return items.Aggregate(new StringBuilder(), (sb, kvp) => sb.AppendFormat(format, kvp.Key, kvp.Value)).ToString();
	}

	/// <summary>
	/// Convert ProxyObject dictionary to string
	/// </summary>
	/// <returns>The object dict to string.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="format">Format.</param>
	public static string ProxyObjectDictToString(this ProxyObject obj, string format)
	{
        format = string.IsNullOrEmpty(format) ? "{0}='{1}' " : format;
        // The values are TinyJSON Variants, so each is written through its own ToString in the
        // same format as DicToString.
        Dictionary<string, Variant> dict = obj.GetValue() as Dictionary<string, Variant>;

        return dict.Aggregate(new StringBuilder(), (sb, kvp) => sb.AppendFormat(format, kvp.Key, kvp.Value)).ToString();
		
	}
}
