using System;
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
	#region InvokeParameterCollection
	/// <summary>
	/// Класс Коллекции параметров вызова метода внешней системы.
	/// </summary>
	[ComVisible(true), 
	Guid("1D0277EC-D54C-403e-B4AD-711708261632"), 
	ProgIdAttribute("Alnotor.Warehouse.InvokeParameterCollection"), 
	ClassInterface(ClassInterfaceType.AutoDual)]
	[ml_DisplayTypeName("BMG5TQ-854", "Коллекция параметров вызова метода внешней системы")]
	public class InvokeParameterCollection : BusinessObjectCollection
	{
		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public InvokeParameterCollection() : base()
		{
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public int Add(InvokeParameter item)
		{
			// Returns the index of the new item; duplicates are allowed.
			return List.Add(item);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public void Insert(int index, InvokeParameter item)
		{
			List.Insert(index, item);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public int IndexOf(InvokeParameter item)
		{
			return List.IndexOf(item);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public void Remove(InvokeParameter item)
		{
			List.Remove(item);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public bool Contains(InvokeParameter item)
		{
			return List.Contains(item);
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public InvokeParameter this[int index]
		{
			get
			{
				// The "as" cast gives null if a non-InvokeParameter item was stored through the
				// base list.
				return List[index] as InvokeParameter;
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// == REFLECTION ==
		/// </summary>
		public InvokeParameter FindByName(string name)
		{
			// Names are compared case-sensitively and the first match wins; a null entry in the
			// list would throw here.
			foreach (InvokeParameter p in List)
			{
				if (p.Name == name) return p;
			}
			return null;
		}
	}
	#endregion
}
