/*
 * A Condition whose text form is always the fixed expression " Document.CreatedOnPDA", including
 * its leading space; overriding ToString is its only change to the base class.
 */
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
	[System.Runtime.InteropServices.ProgId("Alnotor.Warehouse.TerminalDocumentCondition")]
    [System.Runtime.InteropServices.GuidAttribute("2C7C6A30-98C6-4e7a-9559-809C79B64A41")]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[DisplayTypeName("Условие терминального документа")]
	public class TerminalDocumentCondition : Condition
	{
		public TerminalDocumentCondition()
		{
		}
		
		public override string ToString()
		{
			
			string res=" Document.CreatedOnPDA";
			return res;
		}
	}
}
