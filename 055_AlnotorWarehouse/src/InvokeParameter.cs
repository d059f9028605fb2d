/*
 * Holds one COM-visible named parameter whose value is stored as text, with a TypeCode kept
 * alongside it; the class only stores the three fields and converts nothing itself.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.DataCollection;

namespace Alnotor.Warehouse
{
	[Guid("9FFB46D6-18F5-4b4a-85D3-B448887C7904")]
	[ProgId("Alnotor.Warehouse.InvokeParameter")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class InvokeParameter
	{
		private TypeCode type;
		private string name;
		private string val;

		public InvokeParameter()
		{

		}
		public TypeCode Type
		{
			get { return type; }
			set { type = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Value
		{
			get { return val; }
			set { val = value; }
		}
	}
}
