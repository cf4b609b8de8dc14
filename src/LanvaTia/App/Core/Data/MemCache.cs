using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LanvaTia.App.Core.Data
{
	/// <summary>
	/// GameData.MemCached: objects kept in memory under a key for ttl seconds (real time).
	/// </summary>
	public class MemCache
	{
		private const int DEFAULT_TTL = 60;

		private struct Entry
		{
			public object value;
			public double expires;
		}

		private static readonly Stopwatch Clock = Stopwatch.StartNew();
		private readonly Dictionary<string, Entry> _entries = new Dictionary<string, Entry>();

		private static double Now
		{
			get { return Clock.Elapsed.TotalSeconds; }
		}

		/// <summary>
		/// The value under key if present, not expired and of type T, else default(T). remove takes it
		/// out of the cache.
		/// </summary>
		public T Get<T>(string key, bool remove = false)
		{
			Entry entry;
			if (key == null || !_entries.TryGetValue(key, out entry))
				return default(T);
			bool expired = entry.expires <= Now;
			if (expired || remove)
				_entries.Remove(key);
			if (expired)
				return default(T);
			return entry.value is T ? (T)entry.value : default(T);
		}

		public void Set(string key, object value, int ttl = DEFAULT_TTL)
		{
			if (key == null)
				throw new ArgumentNullException("key");
			_entries[key] = new Entry { value = value, expires = Now + Math.Max(0, ttl) };
		}
	}
}
