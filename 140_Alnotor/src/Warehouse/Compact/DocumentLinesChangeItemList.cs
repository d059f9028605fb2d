using System.Collections.Generic;

using Alnotor.Warehouse.Compact.EnvironmentTest;

namespace Alnotor.Warehouse.Compact
{
	//Collection of actual change for each inserted document item in a Document.DocumentLinesChange method.
	public class DocumentLinesChangeItemList : List<DocumentItem>
	{
	}
}
