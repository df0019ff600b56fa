using System;
using System.Collections.Generic;

namespace PrilaVia.Utils
{
	/// <summary>
	/// A thread-safe store of objects by key, for one owner type, whose entries may expire at a
	/// fixed time or after a time without access.
	/// </summary>
	public class Cache
	{
		/// <summary>No fixed expiry time.</summary>
		public static readonly DateTime NoAbsoluteExpiration = DateTime.MaxValue;
		/// <summary>No expiry after a time without access.</summary>
		public static readonly TimeSpan NoSlidingExpiration = TimeSpan.Zero;

		private class Entry
		{
			public object Value;
			public DateTime AbsoluteExpiration;
			public TimeSpan SlidingExpiration;
			public DateTime LastAccess;

			public bool IsExpired(DateTime now)
			{
				return now >= this.AbsoluteExpiration
					|| (this.SlidingExpiration > TimeSpan.Zero && now - this.LastAccess >= this.SlidingExpiration);
			}
		}

		private readonly Type owner;
		private readonly Dictionary<string, Entry> entries = new Dictionary<string, Entry>();

		/// <summary>Creates the cache of the given owner type.</summary>
		public Cache(Type owner)
		{
			this.owner = owner;
		}

		/// <summary>True when an entry that has not expired is stored under the key.</summary>
		public bool Contains(string key)
		{
			return this.Get(key) != null;
		}

		/// <summary>The value stored under the key, or null when none is or it has expired.</summary>
		public object Get(string key)
		{
			lock (this.entries)
			{
				Entry entry;
				if (!this.entries.TryGetValue(key, out entry))
					return null;
				DateTime now = DateTime.Now;
				if (entry.IsExpired(now))
				{
					this.entries.Remove(key);
					return null;
				}
				entry.LastAccess = now;
				return entry.Value;
			}
		}

		/// <summary>Stores the value under the key, replacing what was stored there.</summary>
		public void Insert(string key, object value, DateTime absoluteExpiration, TimeSpan slidingExpiration)
		{
			lock (this.entries)
			{
				Entry entry = new Entry();
				entry.Value = value;
				entry.AbsoluteExpiration = absoluteExpiration;
				entry.SlidingExpiration = slidingExpiration;
				entry.LastAccess = DateTime.Now;
				this.entries[key] = entry;
			}
		}
	}
}
