namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// A column of a spreadsheet by its spreadsheet index; its settings are the spreadsheet's column properties.
	/// </summary>
	public class SpreadsheetColumn
	{
		private readonly Spreadsheet spreadsheet;
		private readonly int index;

		public SpreadsheetColumn(Spreadsheet spreadsheet, int index)
		{
			this.spreadsheet = spreadsheet;
			this.index = index;
		}

		public int Index
		{
			get { return index; }
		}

		public double Width
		{
			get { return spreadsheet.GetColumnWidth(index); }
			set { spreadsheet.SetColumnWidth(index, value); }
		}

		public string Name
		{
			get { return spreadsheet.GetColumnName(index); }
		}

		public bool Visible
		{
			get { return spreadsheet.GetColumnVisible(index); }
		}

		public string Title
		{
			get { return spreadsheet.GetColumnTitle(index); }
		}
	}
}
