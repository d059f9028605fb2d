using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Drop-down editor over the PinpadOperationType enum values.
	/// </summary>
	class PinpadOperationTypeEditor : EnumTypeEditor
	{
		public PinpadOperationTypeEditor()
			: base(typeof(PinpadOperationType))
		{
		}
	}

	/// <summary>
	/// Converts between PinpadOperationType values and their string form for the property grid.
	/// </summary>
	class PinpadOperationTypeConverter : StringEnumConverter
	{
		
		public PinpadOperationTypeConverter() : base(typeof(PinpadOperationType))
		{			
		}

	}
}
