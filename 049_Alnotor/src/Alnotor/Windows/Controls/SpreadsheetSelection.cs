using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The selection of a spreadsheet: whole rows, whole columns, a rectangular range and single cells.
	/// </summary>
	public class SpreadsheetSelection
	{
		private readonly List<int> selectedRows = new List<int>();
		private readonly List<int> selectedColumns = new List<int>();
		private readonly List<CellIndex> selectedCells = new List<CellIndex>();
		private SpreadsheetSelectionRange selectedRange;

		public IList<int> SelectedRows
		{
			get { return selectedRows; }
		}

		public IList<int> SelectedColumns
		{
			get { return selectedColumns; }
		}

		public IList<CellIndex> SelectedCells
		{
			get { return selectedCells; }
		}

		public SpreadsheetSelectionRange SelectedRange
		{
			get { return selectedRange; }
		}

		public CellIndex FirstSelectedCell
		{
			get { return selectedCells.Count > 0 ? selectedCells[0] : CellIndex.None; }
		}

		public CellIndex LastSelectedCell
		{
			get { return selectedCells.Count > 0 ? selectedCells[selectedCells.Count - 1] : CellIndex.None; }
		}

		public bool IsSomethingSelected
		{
			get { return selectedRows.Count > 0 || selectedColumns.Count > 0 || selectedCells.Count > 0 || selectedRange.IsSelected; }
		}

		public bool GetRowSelected(int rowIndex)
		{
			return selectedRows.Contains(rowIndex);
		}

		/// <summary>
		/// A row is highlighted when it is selected or holds a selected cell.
		/// </summary>
		public bool GetRowHighlighted(int rowIndex)
		{
			return selectedRows.Contains(rowIndex) || selectedRange.GetRowHighlighted(rowIndex)
				|| selectedCells.Exists(c => c.RowIndex == rowIndex);
		}

		/// <summary>
		/// The highlighted rows in order: selected rows, the rows of the range and of the selected cells.
		/// </summary>
		public int[] GetHighlightedRowsIndexes()
		{
			SortedSet<int> rows = new SortedSet<int>(selectedRows);
			if (selectedRange.IsSelected)
				for (int i = Math.Min(selectedRange.RowFrom, selectedRange.RowTo); i <= Math.Max(selectedRange.RowFrom, selectedRange.RowTo); i++)
					rows.Add(i);
			foreach (CellIndex cell in selectedCells)
				rows.Add(cell.RowIndex);
			return new List<int>(rows).ToArray();
		}

		public bool GetCellSelected(int rowIndex, int columnIndex)
		{
			return selectedRows.Contains(rowIndex) || selectedColumns.Contains(columnIndex)
				|| selectedRange.GetCellSelected(rowIndex, columnIndex) || selectedCells.Contains(new CellIndex(rowIndex, columnIndex));
		}

		public void ClearSelection()
		{
			Clear();
			OnSelectionChanged();
		}

		/// <summary>
		/// Override selects the row alone, Add adds it, AddShift selects the rows from the first selected one to it.
		/// </summary>
		public void SelectRow(int rowIndex, SelectionAction action)
		{
			action = Determine(action);
			if (action == SelectionAction.AddShift && selectedRows.Count > 0)
			{
				int anchor = selectedRows[0];
				selectedRows.Clear();
				selectedRows.Add(anchor);
				int step = rowIndex < anchor ? -1 : 1;
				for (int i = anchor + step; i != rowIndex + step; i += step)
					selectedRows.Add(i);
			}
			else
			{
				if (action == SelectionAction.Override)
					Clear();
				if (!selectedRows.Contains(rowIndex))
					selectedRows.Add(rowIndex);
			}
			OnSelectionChanged();
		}

		/// <summary>
		/// AddShift adds the cell as the last one and stretches the range from the first selected cell to it,
		/// unless a range already holds it.
		/// </summary>
		public void SelectCell(int rowIndex, int columnIndex, SelectionAction action)
		{
			action = Determine(action);
			CellIndex cell = new CellIndex(rowIndex, columnIndex);
			if (action == SelectionAction.AddShift && selectedCells.Count > 0 && !selectedRange.GetCellSelected(rowIndex, columnIndex))
			{
				CellIndex first = FirstSelectedCell;
				SetRange(first.RowIndex, rowIndex, first.ColumnIndex, columnIndex);
			}
			else if (action == SelectionAction.Override)
				Clear();
			selectedCells.Remove(cell);
			selectedCells.Add(cell);
			OnSelectionChanged();
		}

		public void SelectRange(int rowFrom, int rowTo, int columnFrom, int columnTo, SelectionAction action)
		{
			if (Determine(action) == SelectionAction.Override)
				Clear();
			SetRange(rowFrom, rowTo, columnFrom, columnTo);
			OnSelectionChanged();
		}

		private void SetRange(int rowFrom, int rowTo, int columnFrom, int columnTo)
		{
			selectedRange.isSelected = true;
			selectedRange.rowFrom = Math.Min(rowFrom, rowTo);
			selectedRange.rowTo = Math.Max(rowFrom, rowTo);
			selectedRange.columnFrom = Math.Min(columnFrom, columnTo);
			selectedRange.columnTo = Math.Max(columnFrom, columnTo);
		}

		private static SelectionAction Determine(SelectionAction action)
		{
			if (action != SelectionAction.AutoDetermine)
				return action;
			if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
				return SelectionAction.AddShift;
			if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
				return SelectionAction.Add;
			return SelectionAction.Override;
		}

		private void Clear()
		{
			selectedRows.Clear();
			selectedColumns.Clear();
			selectedCells.Clear();
			selectedRange = new SpreadsheetSelectionRange();
		}

		private void OnSelectionChanged()
		{
			if (SelectionChanged != null)
				SelectionChanged(this, EventArgs.Empty);
		}

		public event EventHandler SelectionChanged;
	}
}
