/*
 * Lets a Spreadsheet control read and edit a DataTable through Spreadsheet_IDataAdapter.
 * RebuildContent copies each column's title, width and alignment from the column's extended
 * properties, then calls Update to give the spreadsheet the last column and row indexes. Reads
 * past the table's end return null. Writes grow the table as needed and raise Changed.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;

using Alnotor.Windows.Controls;

namespace Alnotor.EasyWarehouse3
{
	public class DataTableAdapter : Spreadsheet_IDataAdapter
	{
		public DataTableAdapter(DataTable dataTable)
		{
			this.dataTable = dataTable;
		}

		public DataTable Table { get { return dataTable; } }

		/// <summary>
		/// Строит визуальное отображение объекта на основании модифицируеммых данных
		/// </summary>
		public void RebuildContent(Spreadsheet spreadsheet)
		{
			for (int i = 0; i < dataTable.Columns.Count; ++i)
			{
				object val = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnNameProperty];
				// Each setting is applied only when the property holds the expected type, so a
				// missing or mistyped entry leaves the spreadsheet's setting as it was.
				if (val is string) spreadsheet.SetColumnTitle(i, (string)val);
				val = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnWidthProperty];
				if (val is double) spreadsheet.SetColumnWidth(i, (double)val);
				val = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnAlignmentProperty];
				if (val is TextAlignment) spreadsheet.SetColumnAlignment(i, (TextAlignment)val);
			}

			Update(spreadsheet);
		}

		public void Update(Spreadsheet spreadsheet)
		{
			// These are zero-based last indexes: 3 columns and no rows give 2 and -1.
			spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, dataTable.Columns.Count - 1);
			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, dataTable.Rows.Count - 1);
		}

		public void Refresh(Spreadsheet spreadsheet)
		{
		}

		public object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			if (rowIndex >= dataTable.Rows.Count) return null;
			// A column past the row's values yields null rather than an index error.
			if (columnIndex >= dataTable.Rows[rowIndex].ItemArray.Length) return null;
			return dataTable.Rows[rowIndex][columnIndex];
		}

		public bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			// Only the column is bounded; a row past the end is accepted because SetDataAt appends
			// rows.
			if (columnIndex >= dataTable.Columns.Count) return false;
			return true;
		}

		public virtual void BeforePasteRange(int[] rowIndexes, int[] columnIndexes)
		{ }

		public void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
		{
			if (rowIndex >= dataTable.Rows.Count)
			{
				// With 2 rows and rowIndex 4, three rows are appended (indexes 2, 3, 4) with no
				// values supplied, so the target row exists.
				int newRowCount = rowIndex - dataTable.Rows.Count + 1;
				for (int i = 0; i < newRowCount; ++i) dataTable.Rows.Add(new object[0]);
			}
			dataTable.Rows[rowIndex][columnIndex] = value;

			OnChanged();
		}

		public void ClearDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			// Clearing goes through SetDataAt, so it also grows the table and raises Changed.
			SetDataAt(spreadsheet, rowIndex, columnIndex, DBNull.Value);
		}

		public bool ClearRow(Spreadsheet spreadsheet, int rowIndex)
		{
			object[] hz = dataTable.Rows[rowIndex].ItemArray;
			for (int i = 0; i < hz.Length; ++i) hz[i] = DBNull.Value;
			// The edited array is assigned back so the row takes the cleared values; unlike
			// SetDataAt, this does not raise Changed.
			dataTable.Rows[rowIndex].ItemArray = hz;
			return true;
		}

		public object GetRow(Spreadsheet spreadsheet, int rowIndex)
		{
			return dataTable.Rows[rowIndex];
		}

		public bool Validate(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value)
		{
			return true;
		}

		private void OnChanged()
		{
			if (Changed != null) Changed(this, EventArgs.Empty);
		}

		public event EventHandler Changed;

		public virtual Brush GetForeground(Spreadsheet spreadsheet, int rowIndex, int columnIndex, Brush defaultColumnBrush)
		{
			return defaultColumnBrush;
		}

		public int RowsCount
		{
			get
			{
				if (dataTable == null) return 0;
				return dataTable.Rows.Count;
			}
		}

		public object GetRow(int rowIndex)
		{
			if (rowIndex >= dataTable.Rows.Count) return null;
			return dataTable.Rows[rowIndex];
		}

		private DataTable dataTable;
	}
}
