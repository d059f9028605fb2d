using System.Collections;
using System.Collections.Generic;

using Alnotor.Warehouse;

namespace Alnotor.ZalvaVik {
	/// <summary>
	/// Provides extention point for tuning table processing
	/// </summary>
	/// <remarks>Before rework this interface was the member of TableImport and TableExport interfaces</remarks>
	public interface ITableProcessor {

		/// <summary>
		/// Implement event to manage returned RowCollection and presorting documents etc
		/// </summary>
		/// 
		/// <param name="tableInfo"></param>
		/// <remarks>This event should be addressed after arrived RowCollection</remarks>

		RowCollection OnPreTable(DocumentTableInfo tableInfo);
		
		/// <summary>
		/// Implement event to manage returned RowCollection and sorting document items etc
		/// </summary>
		/// 
		/// <param name="tableInfo"></param>
		/// <param name="rows"></param>
		/// <remarks>This event should be addressed before a call to RowCollection</remarks>

		void OnPostTable(DocumentTableInfo tableInfo, ref RowCollection rows);
		
		/// <summary>
		/// Implement event to manage returned Row and add additional validation on row before it into rowset
		/// </summary>
		/// 
		/// <param name="tableInfo"></param>
		/// <remarks>This event should be addressed after <see cref="ParseRow"/></remarks>

		Row OnPreTableRow(DocumentTableInfo tableInfo);

		/// <summary>
		/// Implement event to manage returned Row and add additional validation on row before it into rowset
		/// </summary>
		/// 
		/// <param name="tableInfo"></param>
		/// <param name="row"></param>
		/// <remarks>This event should be addressed before a returning data from <see cref="ParseRow"/></remarks>

		bool OnPostTableRow(DocumentTableInfo tableInfo, ref Row row);

		/// <summary>
		/// Custom parse row. Means you can implement this as no implementation and just only use this interface for <see cref="OnPreTableRow"/> and/or <see cref="OnPostTableRow"/>
		/// </summary>
		/// <param name="textRow"></param>
		/// <param name="tableInfo"></param>
		/// <param name="schema"></param>
		/// <param name="result"></param>
		/// <returns>True on successful parsed</returns>
		/// <remarks>This method is called after <see cref="OnPreTableRow"/> and before <see cref="OnPostTableRow"/></remarks>

		bool ParseRow(string textRow, DocumentTableInfo tableInfo, string[] schema, out IList result);
	}
}
