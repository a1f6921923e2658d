// The cache of detections by user agent, and its statistics. A capacity of 0 turns the cache off;
// entries live lifetimeMs, expired ones are swept at most every intervalMs; the cache keeps and hands
// out clones.
using System;
using System.Collections;

namespace selraTec.BrowserHawk
{
	internal class CacheOptions
	{
		internal int Capacity;
		private long lifetimeMs;
		private long intervalMs;
		private DateTime lastSweep = DateTime.Now;
		private Hashtable entries = new Hashtable();
		private StorageProvider storage;
		internal long Hits;
		internal long Misses;

		internal CacheOptions(int capacity, long lifetimeMs, long intervalMs)
		{
			Capacity = capacity;
			this.lifetimeMs = lifetimeMs;
			this.intervalMs = intervalMs;
		}

		internal int Count
		{
			get { return entries.Count; }
		}

		internal BrowserObj Get(string userAgent)
		{
			if (Capacity <= 0)
				return null;
			Sweep();
			object[] entry = (object[])entries[userAgent];
			if (entry == null || ((DateTime)entry[1]) < DateTime.Now)
			{
				Misses++;
				return null;
			}
			Hits++;
			return (BrowserObj)((BrowserObj)entry[0]).Clone();
		}

		internal void Add(string userAgent, BrowserObj browser)
		{
			if (Capacity <= 0)
				return;
			Sweep();
			if (entries.Count >= Capacity && !entries.ContainsKey(userAgent))
				entries.Clear();
			entries[userAgent] = new object[] { browser.Clone(), DateTime.Now.AddMilliseconds(lifetimeMs) };
		}

		private void Sweep()
		{
			DateTime now = DateTime.Now;
			if ((now - lastSweep).TotalMilliseconds < intervalMs)
				return;
			lastSweep = now;
			foreach (object key in new ArrayList(entries.Keys))
			{
				if (((DateTime)((object[])entries[key])[1]) < now)
					entries.Remove(key);
			}
		}

		// detections of another database are stale
		internal void Attach(StorageProvider storage)
		{
			this.storage = storage;
			entries.Clear();
		}
	}

	/// <summary>
	/// The statistics of the detection cache.
	/// </summary>
	public class DashCacheStats
	{
		private CacheOptions cache;

		internal DashCacheStats(CacheOptions cache)
		{
			this.cache = cache;
		}

		internal void Attach(CacheOptions cache)
		{
			this.cache = cache;
		}

		/// <summary>Detections handed out from the cache.</summary>
		public long Hits { get { return cache.Hits; } }
		/// <summary>Lookups the cache could not answer.</summary>
		public long Misses { get { return cache.Misses; } }
		/// <summary>User agents held.</summary>
		public int Count { get { return cache.Count; } }
		/// <summary>User agents the cache holds at most (0: the cache is off).</summary>
		public int Capacity { get { return cache.Capacity; } }
	}
}
