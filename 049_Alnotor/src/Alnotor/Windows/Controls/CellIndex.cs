namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// Row and column of a spreadsheet cell; None marks no cell.
	/// </summary>
	public struct CellIndex
	{
		public static readonly CellIndex None = new CellIndex(-1, -1);

		private int rowIndex;
		private int columnIndex;

		public CellIndex(int rowIndex, int columnIndex)
		{
			this.rowIndex = rowIndex;
			this.columnIndex = columnIndex;
		}

		public int RowIndex
		{
			get { return rowIndex; }
		}

		public int ColumnIndex
		{
			get { return columnIndex; }
		}

		public static bool operator ==(CellIndex a, CellIndex b)
		{
			return a.rowIndex == b.rowIndex && a.columnIndex == b.columnIndex;
		}

		public static bool operator !=(CellIndex a, CellIndex b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is CellIndex && this == (CellIndex)obj;
		}

		public override int GetHashCode()
		{
			return rowIndex * 397 ^ columnIndex;
		}
	}
}
