/*
 * Rectangular selection with inclusive row and column bounds that only code in this assembly can
 * set. A default value is unselected, so every highlight test on it returns false.
 */
namespace Alnotor.Windows.Controls
{
	public struct SpreadsheetSelectionRange
	{
		internal bool isSelected;
		internal int rowFrom;
		internal int rowTo;
		internal int columnFrom;
		internal int columnTo;

		public bool IsSelected 
		{
			get { return isSelected; }
		}

		public int RowFrom
		{
			get { return rowFrom; }
		}

		public int RowTo
		{
			get { return rowTo; }
		}

		public int RowsCount
		{
			// The count is inclusive: rows 2 through 4 give 4 - 2 + 1 = 3.
			get { return rowTo - rowFrom + 1; }
		}

		public int ColumnFrom
		{ 
			get { return columnFrom; } 
		}

		public int ColumnTo
		{
			get { return columnTo; }
		}

		public int ColumnsCount
		{
			get { return columnTo - columnFrom + 1; }
		}

		public bool GetColumnHighlighted(int index)
		{
			return ((isSelected) && (columnFrom <= index) && (!(index > columnTo)));
		}

		public bool GetRowHighlighted(int index)
		{
			return ((isSelected) && (rowFrom <= index) && (!(index > rowTo)));
		}

		public bool GetCellSelected(int rowIndex, int columnIndex)
		{
			// A cell counts as selected only when both its row and its column fall inside the
			// range.
			return (isSelected && GetRowHighlighted(rowIndex) && GetColumnHighlighted(columnIndex));
		}
	}
}
