/*
 * Caches strings by integer key, keeping a separate table for each app instance, chosen by
 * Main.AppInstance.Id on every call. All access goes through syncRoot, and an environment update
 * event clears the current instance's table. CacheEntry records when a value was stored and when
 * it was last read.
 */
using System;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
    public static class StringCache
    {
        public static int AllEnvironment = 127;

        private static Dictionary<string, Dictionary<int, CacheEntry>> innerList =
            new Dictionary<string, Dictionary<int, CacheEntry>>();

        private static readonly object syncRoot = new object();

        static StringCache()
        {
            // The subscription lasts for the whole process, so every environment update clears
            // whichever instance Main.AppInstance reports when the event is raised.
            Environment.OnEnvironmentUpdated += Invalidate;
        }

        public static bool Contains(int key)
        {
            lock (syncRoot)
            {
            // The first time an instance is seen, its empty table is created and the answer is
            // false, just as GetValue answers null.
            if (!innerList.ContainsKey(Main.AppInstance.Id))
            {
                innerList[Main.AppInstance.Id] = new Dictionary<int, CacheEntry>();
                return false;
            }
            return innerList[Main.AppInstance.Id].ContainsKey(key);
            }
        }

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

            return innerList[Main.AppInstance.Id][index].GetData();
            }
        }

        public static void SetValue(int index, string value)
        {
            lock (syncRoot)
            {
            if (!innerList.ContainsKey(Main.AppInstance.Id))
            {
                innerList[Main.AppInstance.Id] = new Dictionary<int, CacheEntry>();
            }

            // Writing to an existing key replaces its entry, which resets SetAt.
            innerList[Main.AppInstance.Id][index] = new CacheEntry(value);
            }
        }

        public static void Invalidate(object o, EventArgs e)
        {
            lock (syncRoot)
            {
            // Clears only the current instance's table; other instances keep their strings.
            if (innerList != null && innerList.ContainsKey(Main.AppInstance.Id))
            {
                innerList[Main.AppInstance.Id].Clear();
            }
            }
        }

        public static void Invalidate(int key)
        {
            lock (syncRoot)
            {
            if (innerList != null && innerList.ContainsKey(Main.AppInstance.Id))
            {
                if (innerList[Main.AppInstance.Id].ContainsKey(key))
                {
                    innerList[Main.AppInstance.Id].Remove(key);
                }
            }
            }
        }
    }

    internal class CacheEntry
    {
        public string Data;
        public DateTime LastUse;
        public DateTime SetAt;
        public int Used;

        public CacheEntry(string data)
        {
            Data = data;
            SetAt = DateTime.Now;
        }

        /// <summary>
        /// Reading stamps LastUse, so every successful GetValue updates it.
        /// </summary>
        internal string GetData()
        {
            LastUse = DateTime.Now;
            return Data;
        }
    }
}
