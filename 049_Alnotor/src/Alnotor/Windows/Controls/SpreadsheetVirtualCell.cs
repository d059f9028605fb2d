using System.Windows.Controls;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// A cell drawn by its column's cell template; its data context is the spreadsheet cell.
	/// </summary>
	public class SpreadsheetVirtualCell : ContentControl
	{
		private readonly Spreadsheet spreadsheet;

		public SpreadsheetVirtualCell(Spreadsheet spreadsheet)
		{
			this.spreadsheet = spreadsheet;
		}

		public SpreadsheetCell SpreadsheetCell
		{
			get { return DataContext as SpreadsheetCell; }
			set { DataContext = value; }
		}
	}
}
