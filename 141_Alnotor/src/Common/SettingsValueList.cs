using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections;

namespace Alnotor.Common
{
	/// <summary>
	/// Contains list of parameters and their values (according to a specific task)
	/// </summary>
	[ComVisible(false)]
	public class SettingsValueList : List<SettingsValueNode>
	{
		/// <summary>
		/// Empty constructor
		/// </summary>
		public SettingsValueList()
		{
		}

		/// <summary>
		/// Constructor from array
		/// </summary>
		/// <param name="list">Parameters to be copied to a new list</param>
		public SettingsValueList(IEnumerable<SettingsValueNode> list)
			: base(list)
		{
		}
	}
}
