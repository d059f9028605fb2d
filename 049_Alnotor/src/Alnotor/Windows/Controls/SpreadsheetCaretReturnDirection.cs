/*
 * Two directions, next row or next column, used for caret return movement in a spreadsheet.
 */
namespace Alnotor.Windows.Controls
{
	public enum SpreadsheetCaretReturnDirection
	{
		NextRow, NextColumn
	}
}
