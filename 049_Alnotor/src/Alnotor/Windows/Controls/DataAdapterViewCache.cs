/*
 * Keeps a static list of dictionaries registered through Add, so ClearCaches can empty each
 * registered one at once; nothing removes a dictionary from the list.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

namespace Alnotor.Windows.Controls
{
	public class DataAdapterViewCache
	{
		private static List<Dictionary<int, Dictionary<string, object>>> caches = new List<Dictionary<int, Dictionary<string, object>>>();
		public static void ClearCaches()
		{
			foreach (Dictionary<int, Dictionary<String, object>> cache in caches)
				cache.Clear();
		}

		internal static void Add(Dictionary<int, Dictionary<String, object>> cache)
		{
			caches.Add(cache);
		}
	}
}
