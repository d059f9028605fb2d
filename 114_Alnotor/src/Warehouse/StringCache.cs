using System;
using System.Collections.Generic;
using System.Linq;


namespace Alnotor.Warehouse
{
    /// <summary>
    /// Static string cach for the service side.
    /// Now cache work for AllEnvironment only.
    /// </summary>
    public static class StringCache
	{
		/// <summary>
		/// Copy of Environment.AllEnvironment
		/// </summary>
		public static int AllEnvironment = 0x7F;

        private static Dictionary<string, Dictionary<int, CacheEntry>> innerList;

        private static readonly object syncRoot = new object();

		/// <summary>
		/// Constructor
		/// </summary>
		static StringCache()
		{
			// Each application instance gets its own inner dictionary, keyed by
			// Main.AppInstance.Id, so values from different applications never mix.
			innerList = new Dictionary<string, Dictionary<int, CacheEntry>>();
			// A static handler lives for the whole AppDomain, so any environment change from now
			// on clears the cache of the current application.
			Environment.OnEnvironmentUpdated += new EventHandler(Invalidate);
		}

		/// <summary>
		/// Is cach contains element with given key?
		/// </summary>
		/// <param name="key">Element key</param>
		/// <returns>Contains or not</returns>
		public static bool Contains(int key)
        {
            lock (syncRoot)
            {
            if (!innerList.ContainsKey(Main.AppInstance.Id))
            {
                // The missing inner dictionary is created even on a read, so the next SetValue
                // finds it already there.
                innerList[Main.AppInstance.Id] = new Dictionary<int, CacheEntry>();
                return false;
            }
            return innerList[Main.AppInstance.Id].ContainsKey(key);
            }
        }

		/// <summary>
		/// Get value from dictionary by index
		/// </summary>
		/// <param name="index">Value index</param>
		/// <returns>Value or null</returns>
		public static string GetValue(int index)
        {
            lock (syncRoot)
            {
            if (!innerList.ContainsKey(Main.AppInstance.Id))
            {
                innerList[Main.AppInstance.Id] = new Dictionary<int, CacheEntry>();
                return null;
            }

            if (!innerList[Main.AppInstance.Id].ContainsKey(index))
            {
                return null;

            }

            // Reading through GetData stamps LastUse on every hit. Used is never incremented here.
            return innerList[Main.AppInstance.Id][index].GetData();
            }
        }

		/// <summary>
		/// Set or replace element with given key
		/// </summary>
		/// <param name="index">Key</param>
		/// <param name="value">Value</param>
        public static void SetValue(int index, string value)
        {
            lock (syncRoot)
            {
            if (!innerList.ContainsKey(Main.AppInstance.Id))
            {
                innerList[Main.AppInstance.Id] = new Dictionary<int, CacheEntry>();
            }
            // An existing key is replaced by a new entry, so SetAt restarts and LastUse goes back
            // to its default value.
            innerList[Main.AppInstance.Id][index] = new CacheEntry(value);
            }
        }

		/// <summary>
		/// Clear all elements, called when something may be changed in static cache
		/// </summary>
		/// <param name="o">Don't used</param>
		/// <param name="e">Don't used</param>
		public static void Invalidate(object o, EventArgs e)
        {
            // This only clears the dictionary of the application that is current when the event
            // fires. The dictionaries of other application ids keep their entries.
            lock (syncRoot)
            {
            if (innerList != null && innerList.ContainsKey(Main.AppInstance.Id))
            {
                innerList[Main.AppInstance.Id].Clear();
            }
            }
        }

		/// <summary>
		/// Remove element by key
		/// </summary>
		/// <param name="key">Element key</param>
        public static void Invalidate(int key)
        {
            // A missing application or key is a no-op, so removing something twice never throws.
            lock (syncRoot)
            {
            if (innerList != null && innerList.ContainsKey(Main.AppInstance.Id) && innerList[Main.AppInstance.Id].ContainsKey(key))
            {
                innerList[Main.AppInstance.Id].Remove(key);
            }
            }
        }
    }

	/// <summary>
	/// Element of cache
	/// </summary>
    internal class CacheEntry
    {
        public CacheEntry(string data)
        {
            Data = data;
            SetAt = DateTime.Now;
        }

		/// <summary>
		/// Data (String)
		/// </summary>
        public string Data;
		/// <summary>
		/// DateTime of last use
		/// </summary>
        public DateTime LastUse;
		/// <summary>
		/// DateTime of first set
		/// </summary>
        public DateTime SetAt;
		/// <summary>
		/// Count of using
		/// </summary>
        public int Used;

		/// <summary>
		/// Gets element value and updates "LastUse"
		/// </summary>
		/// <returns>Data (String)</returns>
        internal string GetData()
        {
            LastUse = DateTime.Now;
            return Data;
        }
    }
}
