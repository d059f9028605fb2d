using System.Collections.Generic;
using Alnotor.Warehouse;
using Alnotor.Parsing;

namespace Alnotor.Execution.Bindings
{
	/// <summary>
	/// BindingCollection - коллекция описаний связок. Методы для исполнения связок.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class BindingCollection : List<IBinding>
	{
		/// <summary>
		/// A plain list of bindings; order and duplicates are kept exactly as added.
		/// </summary>
		public BindingCollection()
		{
		}

		/// <summary>
		/// The binding of a target (the RFID command parameters and fields ask for theirs by name, e.g. "Value"), or null.
		/// </summary>
		public Binding this[string target]
		{
			get
			{
				foreach (IBinding binding in this)
					if (binding.Target == target)
						return binding as Binding;
				return null;
			}
		}
	}
}
