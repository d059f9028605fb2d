using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Alnotor.Common
{
	/// <summary>
	/// One named setting value; a list setting keeps its items in List.
	/// Written from its callers (AppInstanceSettings, AppInstanceSettingsProxyCache, SettingsValueList).
	/// </summary>
	[ComVisible(false)]
	public class SettingsValueNode
	{
		public SettingsValueNode()
		{
		}

		public SettingsValueNode(string name, object value)
		{
			Name = name;
			Value = value;
		}

		public string Name { get; set; }

		public object Value { get; set; }

		public List<SettingsValueNode> List { get; set; }

		public SettingsValueNode GetInList(int listIndex)
		{
			return List[listIndex];
		}

		public void RemoveInList(int listIndex)
		{
			List.RemoveAt(listIndex);
		}
	}
}
