/*
 * Handler signature for spreadsheet cell events that carry SpreadsheetCellEventArgs.
 */
namespace Alnotor.Windows.Controls
{
	public delegate void SpreadsheetCellEventHandler(object sender, SpreadsheetCellEventArgs e);
}
