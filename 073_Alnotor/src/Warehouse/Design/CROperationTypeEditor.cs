/*
 * Ties the CROperationType enum to the shared enum editor and string converter by passing its Type
 * to each base constructor.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Alnotor.Warehouse.Design
{
	class CROperationTypeEditor : EnumTypeEditor
	{
		public CROperationTypeEditor()
			: base(typeof(CROperationType))
		{
		}
	}

	class CROperationTypeConverter : StringEnumConverter
	{
		
		public CROperationTypeConverter() : base(typeof(CROperationType))
		{			
		}

	}
}
