using System;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{

	#region InvokeParameter

	/// <summary>
	/// Класс Параметра вызова метода внешней системы.
	/// </summary>
	[ComVisible(true), 
	Guid("9FFB46D6-18F5-4b4a-85D3-B448887C7904"), 
	ProgIdAttribute("Alnotor.Warehouse.InvokeParameter"), 
	ClassInterface(ClassInterfaceType.AutoDual)]
	[ml_DisplayTypeName("BMG5TA-853", "Параметр вызова метода внешней системы")]
	public class InvokeParameter
	{
		/// <summary>
		/// Defaults to TypeCode.Empty, and name and value default to null, until the caller sets
		/// them.
		/// </summary>
		private TypeCode type;
		private string name;
		/// <summary>
		/// The value is always held as a string; Type records how the caller should interpret it.
		/// </summary>
		private string val;
		
		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public InvokeParameter()
		{}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public TypeCode Type
		{
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public string Value
		{
			get { return this.val; }
			set { this.val = value; }
		}
	}
	#endregion
}
