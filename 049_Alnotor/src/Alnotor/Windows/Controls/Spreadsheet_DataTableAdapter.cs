/*
 * Presents a DataTable as a spreadsheet data source. Any row change, deletion, new row or column
 * value change raises Changed. After rebuilds, updates and edits, it pushes the last row and
 * column indexes into the spreadsheet. Reads fall back when an index is out of range, and writes
 * past the end grow the table. Column captions, types and extended properties set up how the
 * spreadsheet columns look.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
	public class Spreadsheet_DataTableAdapter : Spreadsheet_IDataAdapter
	{
		private DataTable dataTable;

		public Spreadsheet_DataTableAdapter(DataTable dataTable) {
			this.dataTable = dataTable;

			// Every table event funnels into the single Changed event with empty args, so
			// listeners learn only that something changed.
			dataTable.RowChanged += new DataRowChangeEventHandler(dataTable_RowChanged);
			dataTable.RowDeleted += new DataRowChangeEventHandler(dataTable_RowDeleted);
			dataTable.TableNewRow += new DataTableNewRowEventHandler(dataTable_TableNewRow);
			dataTable.ColumnChanged += new DataColumnChangeEventHandler(dataTable_ColumnChanged);
		}

		void dataTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public DataTable DataTable
		{
			get { return dataTable; }
		}

		void dataTable_RowChanged(object sender, DataRowChangeEventArgs e)
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}

		void dataTable_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}

		void dataTable_TableNewRow(object sender, DataTableNewRowEventArgs e)
		{
			if (this.Changed != null)
				this.Changed(this, EventArgs.Empty);
		}

		public event EventHandler Changed;


		/// <summary>
		/// The last indexes are the count minus one, so an empty table gives -1. A caption is used
		/// only when it is non-empty. Extended properties keyed by the Spreadsheet property names
		/// set width, format, alignment and brushes, but only when the stored value has the
		/// expected type.
		/// </summary>
		public void RebuildContent(Spreadsheet spreadsheet)
		{
			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, dataTable.Rows.Count - 1);
			spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, dataTable.Columns.Count - 1);

			for (int i = 0; i < dataTable.Columns.Count; i++)
			{
				string caption = dataTable.Columns[i].Caption;
				if (caption != null && caption.Length > 0)
					spreadsheet.SetColumnName(i, caption);

				spreadsheet.SetColumnType(i, dataTable.Columns[i].DataType);

				object width = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnWidthProperty];
				// Width values of type double, float or int are converted to double. Any other
				// type, such as decimal or long, is ignored.
				if (width is double || width is float || width is int)
					spreadsheet.SetColumnWidth(i, Convert.ToDouble(width));

				string format = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnFormatProperty] as string;
				if (format != null)
					spreadsheet.SetColumnFormat(i, format);

				object alignment = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnAlignmentProperty];
				if (alignment is TextAlignment)
					spreadsheet.SetColumnAlignment(i, (TextAlignment)alignment);

				object background = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnBackgroundProperty];
				if (background is Brush)
					spreadsheet.SetColumnBackground(i, (Brush)background);

				object foreground = dataTable.Columns[i].ExtendedProperties[Spreadsheet.ColumnForegroundProperty];
				if (foreground is Brush)
					spreadsheet.SetColumnForeground(i, (Brush)foreground);
			}
		}

		public void Update(Spreadsheet spreadsheet)
		{
			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, dataTable.Rows.Count - 1);
			spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, dataTable.Columns.Count - 1);
		}

		/// <summary>
		/// A row past the end of an existing column yields that column's DefaultValue. A column
		/// past the end yields null.
		/// </summary>
		public object GetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex)
		{
			if (this.dataTable.Columns.Count > columnIndex)
			{
				if (this.dataTable.Rows.Count > rowIndex)
					return this.dataTable.Rows[rowIndex][columnIndex];

				return this.dataTable.Columns[columnIndex].DefaultValue;
			}

			return null;
		}

		public virtual void Refresh(Spreadsheet spreadsheet) { }

		/// <summary>
		/// Every cell is accepted for writing.
		/// </summary>
		public bool CanSetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex) {
			return true;
		}

		public virtual void BeforePasteRange(int[] rowIndexes, int[] columnIndexes) { }

		/// <summary>
		/// A write past the end first adds blank rows and then adds columns named by their 1-based
		/// position. With 3 columns, writing to index 4 adds columns "4" and "5". The last indexes
		/// are updated afterwards.
		/// </summary>
		public void SetDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value) {
			while (!(this.dataTable.Rows.Count > rowIndex))
				this.dataTable.Rows.Add(this.dataTable.NewRow());

			while (!(this.dataTable.Columns.Count > columnIndex))
				this.dataTable.Columns.Add((this.dataTable.Columns.Count + 1).ToString());

			this.dataTable.Rows[rowIndex][columnIndex] = value;

			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, this.dataTable.Rows.Count - 1);
			spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, this.dataTable.Columns.Count - 1);
		}

		/// <summary>
		/// Cells outside the table are left alone. Inside it, value-type columns get their default
		/// (0 for an int column) and all other columns get DBNull.
		/// </summary>
		public void ClearDataAt(Spreadsheet spreadsheet, int rowIndex, int columnIndex) {
			if (!(this.dataTable.Rows.Count > rowIndex))
				return;

			if (!(this.dataTable.Columns.Count > columnIndex))
				return;

			Type columnType = this.dataTable.Columns[columnIndex].DataType;
			this.dataTable.Rows[rowIndex][columnIndex] = columnType.IsValueType ? Activator.CreateInstance(columnType) : (object)DBNull.Value;

			spreadsheet.SetValue(Spreadsheet.LastDataSourceRowIndexPropertyKey, this.dataTable.Rows.Count - 1);
			spreadsheet.SetValue(Spreadsheet.LastDataSourceColumnIndexPropertyKey, this.dataTable.Columns.Count - 1);
		}

		/// <summary>
		/// Returns false and leaves the table untouched.
		/// </summary>
		public bool ClearRow(Spreadsheet spreadsheet, int rowIndex) {
			return false;
		}

		public bool Validate(Spreadsheet spreadsheet, int rowIndex, int columnIndex, object value) {
			return true;
		}

		/// <summary>
		/// Returns the row's values as an object array. An index past the end throws from the row
		/// collection.
		/// </summary>
		public object GetRow(Spreadsheet spreadsheet, int rowIndex) {
			return dataTable.Rows[rowIndex].ItemArray;
		}

		/// <summary>
		/// The column brush is used unchanged. Subclasses can override this to choose a brush per
		/// cell.
		/// </summary>
		public virtual Brush GetForeground(Spreadsheet spreadsheet, int rowIndex, int columnIndex, Brush defaultColumnBrush)
		{
			return defaultColumnBrush;
		}
	}
}
