using System.ComponentModel;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// One cell of a spreadsheet: its value is read from and written to the spreadsheet's data adapter.
	/// </summary>
	public class SpreadsheetCell : INotifyPropertyChanged
	{
		private readonly Spreadsheet spreadsheet;
		private readonly int rowIndex;
		private readonly int columnIndex;

		public SpreadsheetCell(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			this.spreadsheet = spreadsheet;
			this.rowIndex = rowIndex;
			this.columnIndex = columnIndex;
		}

		public Spreadsheet Spreadsheet
		{
			get { return spreadsheet; }
		}

		public int RowIndex
		{
			get { return rowIndex; }
		}

		public int ColumnIndex
		{
			get { return columnIndex; }
		}

		public object Value
		{
			get { return spreadsheet.GetDataAt(rowIndex, columnIndex); }
			set
			{
				spreadsheet.SetDataAt(rowIndex, columnIndex, value);
				Invalidate();
			}
		}

		public bool Selected
		{
			get { return spreadsheet.Selection.GetCellSelected(rowIndex, columnIndex); }
		}

		public void SetSelected(SelectionAction action)
		{
			spreadsheet.Selection.SelectCell(rowIndex, columnIndex, action);
		}

		/// <summary>
		/// Tells the bindings to read the cell again.
		/// </summary>
		public void Invalidate()
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(null));
		}

		/// <summary>
		/// Two cells are one when they stand at the same place of the same spreadsheet.
		/// </summary>
		public static bool operator ==(SpreadsheetCell a, SpreadsheetCell b)
		{
			if (ReferenceEquals(a, b))
				return true;
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
				return false;
			return a.spreadsheet == b.spreadsheet && a.rowIndex == b.rowIndex && a.columnIndex == b.columnIndex;
		}

		public static bool operator !=(SpreadsheetCell a, SpreadsheetCell b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj as SpreadsheetCell;
		}

		public override int GetHashCode()
		{
			return rowIndex * 397 ^ columnIndex;
		}

		public event PropertyChangedEventHandler PropertyChanged;
	}
}
