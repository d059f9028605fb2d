/*
 * Event data holding a spreadsheet cell; the derived change variant passes the cell to the base
 * constructor and adds the value the cell held before the change.
 */
using System;

namespace Alnotor.Windows.Controls
{
	public class SpreadsheetCellEventArgs : EventArgs
	{
		private SpreadsheetCell spreadsheetCell;

		public SpreadsheetCellEventArgs(SpreadsheetCell spreadsheetCell)
		{
			this.spreadsheetCell = spreadsheetCell;
		}

		public SpreadsheetCell SpreadsheetCell
		{
			get { return spreadsheetCell; }
		}
	}

	public class SpreadsheetCellChangedEventArgs : SpreadsheetCellEventArgs
	{
		/// <summary>
		/// Stored exactly as passed with no check, so it may be null, and it is read-only after
		/// construction.
		/// </summary>
		private object oldValue;

		public SpreadsheetCellChangedEventArgs(SpreadsheetCell spreadsheetCell, object oldValue) :
			base(spreadsheetCell)
		{
			this.oldValue = oldValue;
		}

		public object OldValue
		{
			get { return oldValue; }
		}
	}
}
