/*
 * Handler signature for spreadsheet cell-change events that carry SpreadsheetCellChangedEventArgs.
 */
using Alnotor.Eaf;

namespace Alnotor.Windows.Controls
{
	public delegate void SpreadsheetCellChangedEventHandler(object sender, SpreadsheetCellChangedEventArgs e);
}
