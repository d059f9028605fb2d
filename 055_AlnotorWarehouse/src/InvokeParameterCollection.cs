/*
 * Thread-safe, COM-visible list of InvokeParameter objects with a lookup by name.
 */
using System.Runtime.InteropServices;
using Alnotor.Collections;

namespace Alnotor.Warehouse
{
	[Guid("1D0277EC-D54C-403e-B4AD-711708261632")]
	[ProgId("Alnotor.Warehouse.InvokeParameterCollection")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class InvokeParameterCollection : ThreadSafeCollection<InvokeParameter>
	{
		public InvokeParameterCollection()
		{
		}

		/// <summary>
		/// Scans in order and returns the first parameter whose Name equals name exactly
		/// (case-sensitive), or null when none does.
		/// </summary>
		public InvokeParameter FindByName(string name)
		{
			foreach (InvokeParameter item in this)
				if (item.Name == name)
					return item;
			return null;
		}
	}
}
