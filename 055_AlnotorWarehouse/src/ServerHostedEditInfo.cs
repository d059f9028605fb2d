/*
 * Maps string keys to DeviceInfo entries so that each device keeps at most one key. Add first
 * drops every key whose entry has the same DeviceId, then stores the new key; a null or empty key
 * only clears the device's entry.
 */
using Alnotor.Collections;
using Alnotor.DataCollection.Xml;
using Alnotor.DataCollection;
using System.Collections.Generic;

namespace Alnotor.Warehouse
{
	public class ServerHostedEditInfo
	{
		Dictionary<string, DeviceInfo> editingStrings = new Dictionary<string, DeviceInfo>();

		public ServerHostedEditInfo()
		{
		}

		public void Add(DeviceInfo di, string diUid)
		{
			Remove(di);

			if (string.IsNullOrEmpty(diUid))
			{
				return;
			}

			editingStrings[diUid] = di;
		}

		public DeviceInfo Get(string diUid)
		{
			// A null key makes the dictionary throw ArgumentNullException.
			if (!editingStrings.ContainsKey(diUid)) return null;
			return editingStrings[diUid];
		}

		void Remove(DeviceInfo di)
		{
			List<string> keysToRemove = new List<string>();
			foreach (KeyValuePair<string, DeviceInfo> pair in editingStrings)
			{
				if (pair.Value.DeviceId == di.DeviceId)
				{
					keysToRemove.Add(pair.Key);
				}
			}
			foreach (string key in keysToRemove)
			{
				editingStrings.Remove(key);
			}
		}
	}
}
