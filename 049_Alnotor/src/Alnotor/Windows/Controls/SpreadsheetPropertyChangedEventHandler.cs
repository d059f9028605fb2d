/*
 * Handler signature for spreadsheet property-change events; SpreadsheetRow subscribes one to
 * RowPropertyChanged.
 */
namespace Alnotor.Windows.Controls
{
	public delegate void SpreadsheetPropertyChangedEventHandler(object sender, SpreadsheetPropertyChangedEventArgs e);
}
