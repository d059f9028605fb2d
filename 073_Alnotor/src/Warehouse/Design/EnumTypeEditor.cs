using System;
using System.Drawing.Design;
using MultiLang;
using Special;

namespace Alnotor.Warehouse.Design
{
	// Докинем человекопонятные описания для списков в свойствах
	// см. также статью Type conversion in Windows Forms
	internal class PrintersSourceEditor: EnumTypeEditor
	{
		public PrintersSourceEditor()
			: base(typeof(PrintersSource))
		{
		}

		/// <summary>
		/// Gives the readable name of one PrintersSource value for use outside the property grid.
		/// </summary>
		public string GetDisplayText(PrintersSource value)
		{
			return base.GetValueDisplayName(value);
		}
	}

	// Преобразователь для поддержки человекопонятных имен в PropertyGrid
	internal class PrintersSourceConverter : StringEnumConverter
	{
		/// <summary>
		/// Lets the property grid map readable names to PrintersSource values and back.
		/// </summary>
		public PrintersSourceConverter() : base(typeof(PrintersSource))
		{
		}
	}
}
