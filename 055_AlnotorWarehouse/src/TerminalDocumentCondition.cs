/*
 * Condition subclass that adds no members; it inherits only the Not flag and gets its own COM
 * identity through its Guid and ProgId.
 */
using System;

using Alnotor.Warehouse;
using Alnotor.DataCollection;
using Alnotor.DataCollection.DataAccess;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse
{
	[Guid("2C7C6A30-98C6-4e7a-9559-809C79B64A41")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("Alnotor.Warehouse.TerminalDocumentCondition")]
	public class TerminalDocumentCondition: Condition 
	{ 
	}
}
