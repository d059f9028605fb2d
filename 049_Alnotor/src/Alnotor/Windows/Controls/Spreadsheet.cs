using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Alnotor.Windows.Controls
{
	/// <summary>
	/// The spreadsheet control: a virtual view of the rows and columns that its data adapter presents. Column
	/// settings are kept by data source column in SpreadsheetProperties and read by spreadsheet column index;
	/// reordering the columns changes only the map between the two. The adapter is called with spreadsheet column
	/// indexes and finds its member by GetDataAdapterColumnName.
	/// </summary>
	public class Spreadsheet : Control
	{
		/// <summary>The command that a spreadsheet's host binds to ExecuteSelectToLastRow (Ctrl+Shift+End).</summary>
		public static readonly RoutedUICommand SelectToLastRowCommand = new RoutedUICommand("Выделить до последней строки", "SelectToLastRow", typeof(Spreadsheet),
			new InputGestureCollection { new KeyGesture(Key.End, ModifierKeys.Control | ModifierKeys.Shift) });

		/// <summary>Whether the spreadsheet shows its toolbox; the Excel viewer's sheets hide it.</summary>
		public bool IsToolboxVisible { get; set; } = true;
		public static readonly SpreadsheetProperty ColumnWidthProperty = new SpreadsheetProperty("ColumnWidth", 100d);
		public static readonly SpreadsheetProperty ColumnNameProperty = new SpreadsheetProperty("ColumnName", null);
		public static readonly SpreadsheetProperty ColumnTitleProperty = new SpreadsheetProperty("ColumnTitle", null);
		public static readonly SpreadsheetProperty ColumnFormatProperty = new SpreadsheetProperty("ColumnFormat", null);
		public static readonly SpreadsheetProperty ColumnReadOnlyProperty = new SpreadsheetProperty("ColumnReadOnly", false);
		public static readonly SpreadsheetProperty ColumnVisibleProperty = new SpreadsheetProperty("ColumnVisible", true);
		public static readonly SpreadsheetProperty ColumnFreezedProperty = new SpreadsheetProperty("ColumnFreezed", false);
		public static readonly SpreadsheetProperty ColumnAlignmentProperty = new SpreadsheetProperty("ColumnAlignment", TextAlignment.Left);
		public static readonly SpreadsheetProperty ColumnForegroundProperty = new SpreadsheetProperty("ColumnForeground", Brushes.Black);
		public static readonly SpreadsheetProperty ColumnBackgroundProperty = new SpreadsheetProperty("ColumnBackground", Brushes.Transparent);
		public static readonly SpreadsheetProperty ColumnTypeProperty = new SpreadsheetProperty("ColumnType", null);

		public static readonly DependencyPropertyKey LastDataSourceRowIndexPropertyKey =
			DependencyProperty.RegisterReadOnly("LastDataSourceRowIndex", typeof(int), typeof(Spreadsheet), new FrameworkPropertyMetadata(-1, OnContentChanged));
		public static readonly DependencyPropertyKey LastDataSourceColumnIndexPropertyKey =
			DependencyProperty.RegisterReadOnly("LastDataSourceColumnIndex", typeof(int), typeof(Spreadsheet), new FrameworkPropertyMetadata(-1, OnContentChanged));
		public static readonly DependencyProperty DataSourceAdapterProperty =
			DependencyProperty.Register("DataSourceAdapter", typeof(Spreadsheet_IDataAdapter), typeof(Spreadsheet), new FrameworkPropertyMetadata(null, OnDataSourceAdapterChanged));
		public static readonly DependencyProperty DataSourceProperty =
			DependencyProperty.Register("DataSource", typeof(object), typeof(Spreadsheet), new FrameworkPropertyMetadata(null, OnDataSourceChanged));
		public static readonly DependencyProperty IsReadOnlyProperty =
			DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(Spreadsheet), new FrameworkPropertyMetadata(false));
		public static readonly DependencyProperty CellTemplateSelectorProperty =
			DependencyProperty.Register("CellTemplateSelector", typeof(DataTemplateSelector), typeof(Spreadsheet));
		public static readonly DependencyProperty CellEditorTemplateSelectorProperty =
			DependencyProperty.Register("CellEditorTemplateSelector", typeof(DataTemplateSelector), typeof(Spreadsheet));
		public static readonly DependencyProperty ColumnHeaderContextMenuProperty =
			DependencyProperty.Register("ColumnHeaderContextMenu", typeof(ContextMenu), typeof(Spreadsheet));

		internal SpreadsheetVirtualView virtualView = new SpreadsheetVirtualView();
		private readonly SpreadsheetSelection selection = new SpreadsheetSelection();
		private readonly ObservableCollection<SpreadsheetColumnDefinition> columnDefinitions = new ObservableCollection<SpreadsheetColumnDefinition>();
		private readonly SpreadsheetGhostRowCollection ghostRows = new SpreadsheetGhostRowCollection();
		private readonly SpreadsheetProperties columnProperties = new SpreadsheetProperties();
		// spreadsheet column index -> data source column index, for the moved columns only
		private readonly Dictionary<int, int> columnIndexRenumeration = new Dictionary<int, int>();
		private readonly Dictionary<int, SpreadsheetRow> rows = new Dictionary<int, SpreadsheetRow>();
		private bool stateRestored;

		public Spreadsheet()
		{
			RowHeight = 20;
			SelectionBorderWidth = 2;
			HighlightedFoundCellIndex = CellIndex.None;
			HighlightedFoundCellSelectionStart = -1;
			columnProperties.OverrideIndexRenumeration(columnIndexRenumeration);
			columnDefinitions.CollectionChanged += ColumnDefinitions_CollectionChanged;
			virtualView.ApplySpreadsheet(this);
			ColumnPropertyChanged += virtualView.AcceptSpreadsheetColumnPropertyChanged;
			AddVisualChild(virtualView);
			Loaded += Spreadsheet_Loaded;
		}

		/// <summary>
		/// The saved state is applied when the spreadsheet is first shown; from then on each change of the columns
		/// is saved under StateId (so a state removed by "restore default" stays removed while its tab closes).
		/// </summary>
		private void Spreadsheet_Loaded(object sender, RoutedEventArgs e)
		{
			if (stateRestored || string.IsNullOrEmpty(StateId))
				return;
			SpreadsheetSaveState state = SpreadsheetStateStorage.GetState(StateId);
			if (state != null)
				state.ApplyTo(this);
			stateRestored = true;
		}

		private void SaveState()
		{
			if (stateRestored && !string.IsNullOrEmpty(StateId))
				SpreadsheetStateStorage.States[StateId] = new SpreadsheetSaveState(this);
		}

		#region Layout and input

		protected override int VisualChildrenCount
		{
			get { return 1; }
		}

		protected override Visual GetVisualChild(int index)
		{
			return virtualView;
		}

		protected override Size MeasureOverride(Size constraint)
		{
			virtualView.Measure(constraint);
			return new Size(double.IsInfinity(constraint.Width) ? 0 : constraint.Width, double.IsInfinity(constraint.Height) ? 0 : constraint.Height);
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			virtualView.Width = arrangeBounds.Width;
			virtualView.Height = arrangeBounds.Height;
			virtualView.Arrange(new Rect(arrangeBounds));
			return arrangeBounds;
		}

		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (e.ClickCount == 2)
				virtualView.AcceptMouseDoubleClick(e);
			else
				virtualView.AcceptMouseLeftButtonDown(e);
			base.OnMouseLeftButtonDown(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			virtualView.AcceptMouseMove(e);
			base.OnMouseMove(e);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			virtualView.AcceptMouseLeftButtonUp(e);
			base.OnMouseLeftButtonUp(e);
		}

		protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
		{
			virtualView.AcceptMouseRightButtonClick(e);
			base.OnMouseRightButtonUp(e);
		}

		#endregion

		#region Properties

		public SpreadsheetSelection Selection
		{
			get { return selection; }
		}

		public ObservableCollection<SpreadsheetColumnDefinition> ColumnDefinitions
		{
			get { return columnDefinitions; }
		}

		public SpreadsheetGhostRowCollection GhostRows
		{
			get { return ghostRows; }
		}

		public int LastDataSourceRowIndex
		{
			get { return (int)GetValue(LastDataSourceRowIndexPropertyKey.DependencyProperty); }
		}

		public int LastDataSourceColumnIndex
		{
			get { return (int)GetValue(LastDataSourceColumnIndexPropertyKey.DependencyProperty); }
		}

		public Spreadsheet_IDataAdapter DataSourceAdapter
		{
			get { return (Spreadsheet_IDataAdapter)GetValue(DataSourceAdapterProperty); }
			set { SetValue(DataSourceAdapterProperty, value); }
		}

		/// <summary>
		/// The object that the data adapter presents (a worksheet, a table), for adapters that take it from here.
		/// </summary>
		public object DataSource
		{
			get { return GetValue(DataSourceProperty); }
			set { SetValue(DataSourceProperty, value); }
		}

		public bool IsReadOnly
		{
			get { return (bool)GetValue(IsReadOnlyProperty); }
			set { SetValue(IsReadOnlyProperty, value); }
		}

		public DataTemplateSelector CellTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(CellTemplateSelectorProperty); }
			set { SetValue(CellTemplateSelectorProperty, value); }
		}

		public DataTemplateSelector CellEditorTemplateSelector
		{
			get { return (DataTemplateSelector)GetValue(CellEditorTemplateSelectorProperty); }
			set { SetValue(CellEditorTemplateSelectorProperty, value); }
		}

		public ContextMenu ColumnHeaderContextMenu
		{
			get { return (ContextMenu)GetValue(ColumnHeaderContextMenuProperty); }
			set { SetValue(ColumnHeaderContextMenuProperty, value); }
		}

		public SpreadsheetCaretReturnDirection CaretReturnDirection { get; set; }

		/// <summary>
		/// The type of the rows, whose members the column settings window offers.
		/// </summary>
		public Type DefaultDataType { get; set; }

		/// <summary>
		/// The key of the spreadsheet's saved state in SpreadsheetStateStorage.
		/// </summary>
		public string StateId { get; set; }

		public double RowHeight { get; set; }

		public double SelectionBorderWidth { get; set; }

		/// <summary>
		/// The cell that a search found, and the found part of its text.
		/// </summary>
		public CellIndex HighlightedFoundCellIndex { get; set; }

		public int HighlightedFoundCellSelectionStart { get; set; }

		public int HighlightedFoundCellSelectionLength { get; set; }

		#endregion

		#region Changes

		private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((Spreadsheet)d).virtualView.InvalidateSpreadsheet();
		}

		private static void OnDataSourceAdapterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Spreadsheet spreadsheet = (Spreadsheet)d;
			INotifyCollectionChanged oldSource = e.OldValue as INotifyCollectionChanged;
			if (oldSource != null)
				oldSource.CollectionChanged -= spreadsheet.DataSourceAdapter_CollectionChanged;
			INotifyCollectionChanged newSource = e.NewValue as INotifyCollectionChanged;
			if (newSource != null)
				newSource.CollectionChanged += spreadsheet.DataSourceAdapter_CollectionChanged;
			spreadsheet.rows.Clear();
			if (spreadsheet.DataSourceAdapter != null)
				spreadsheet.DataSourceAdapter.RebuildContent(spreadsheet);
			spreadsheet.virtualView.InvalidateSpreadsheet();
		}

		private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			Spreadsheet spreadsheet = (Spreadsheet)d;
			spreadsheet.rows.Clear();
			if (spreadsheet.DataSourceAdapter != null)
				spreadsheet.DataSourceAdapter.RebuildContent(spreadsheet);
			spreadsheet.virtualView.InvalidateSpreadsheet();
		}

		private void DataSourceAdapter_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			DataSourceAdapter.Update(this);
			virtualView.InvalidateSpreadsheet();
		}

		private void ColumnDefinitions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
				foreach (SpreadsheetColumnDefinition column in e.NewItems)
					column.ApplySpreadsheet(this);
			virtualView.InvalidateSpreadsheet();
		}

		#endregion

		#region Rows, columns and data

		public SpreadsheetRow GetRowAt(int rowIndex)
		{
			SpreadsheetRow row;
			if (!rows.TryGetValue(rowIndex, out row))
			{
				row = new SpreadsheetRow(this, rowIndex);
				rows.Add(rowIndex, row);
			}
			return row;
		}

		public SpreadsheetColumn GetColumnAt(int columnIndex)
		{
			return new SpreadsheetColumn(this, columnIndex);
		}

		public int GetDataSourceColumnIndex(int columnIndex)
		{
			int dataSourceIndex;
			return columnIndexRenumeration.TryGetValue(columnIndex, out dataSourceIndex) ? dataSourceIndex : columnIndex;
		}

		public int GetSpreadsheetColumnIndex(int dataSourceColumnIndex)
		{
			foreach (KeyValuePair<int, int> pair in columnIndexRenumeration)
				if (pair.Value == dataSourceColumnIndex)
					return pair.Key;
			return dataSourceColumnIndex;
		}

		public int GetSpreadsheetVisibleColumnIndex(int dataSourceColumnIndex)
		{
			return GetSpreadsheetColumnIndex(dataSourceColumnIndex);
		}

		/// <summary>
		/// Rows are shown in the adapter's order.
		/// </summary>
		public int GetDataAdapterRowIndex(int rowIndex)
		{
			return rowIndex;
		}

		/// <summary>
		/// The member path that the column shows: the Name of its column definition.
		/// </summary>
		public string GetDataAdapterColumnName(int columnIndex)
		{
			int dataSourceIndex = GetDataSourceColumnIndex(columnIndex);
			if (dataSourceIndex < 0 || dataSourceIndex >= columnDefinitions.Count)
				return null;
			return columnDefinitions[dataSourceIndex].Name;
		}

		/// <summary>
		/// Moves the column to the place of another; the columns between shift by one.
		/// </summary>
		public void ReorderColumn(int columnIndex, int newColumnIndex)
		{
			int count = Math.Max(LastDataSourceColumnIndex, Math.Max(columnIndex, newColumnIndex)) + 1;
			List<int> order = new List<int>();
			for (int i = 0; i < count; i++)
				order.Add(GetDataSourceColumnIndex(i));
			int moved = order[columnIndex];
			order.RemoveAt(columnIndex);
			order.Insert(newColumnIndex, moved);
			columnIndexRenumeration.Clear();
			for (int i = 0; i < count; i++)
				if (order[i] != i)
					columnIndexRenumeration.Add(i, order[i]);
			SaveState();
			virtualView.InvalidateSpreadsheet();
		}

		public object GetDataAt(int rowIndex, int columnIndex)
		{
			if (DataSourceAdapter == null)
				return null;
			return DataSourceAdapter.GetDataAt(this, rowIndex, columnIndex);
		}

		public bool CanSetDataAt(int rowIndex, int columnIndex)
		{
			return DataSourceAdapter != null && !IsReadOnly && !GetColumnReadOnly(columnIndex)
				&& DataSourceAdapter.CanSetDataAt(this, rowIndex, columnIndex);
		}

		public void SetDataAt(int rowIndex, int columnIndex, object value)
		{
			if (!CanSetDataAt(rowIndex, columnIndex))
				return;
			if (!DataSourceAdapter.Validate(this, rowIndex, columnIndex, value))
				return;
			object oldValue = GetDataAt(rowIndex, columnIndex);
			DataSourceAdapter.SetDataAt(this, rowIndex, columnIndex, value);
			DataSourceAdapter.Update(this);
			virtualView.InvalidateSpreadsheet();
			if (CellChanged != null)
				CellChanged(this, new SpreadsheetCellChangedEventArgs(new SpreadsheetCell(this, rowIndex, columnIndex), oldValue));
		}

		public void ClearDataAt(int rowIndex, int columnIndex)
		{
			if (!CanSetDataAt(rowIndex, columnIndex))
				return;
			DataSourceAdapter.ClearDataAt(this, rowIndex, columnIndex);
			virtualView.InvalidateSpreadsheet();
		}

		public string GetFormattedDataAt(int rowIndex, int columnIndex)
		{
			return GetFormattedData(GetDataAt(rowIndex, columnIndex), GetColumnFormat(columnIndex));
		}

		/// <summary>
		/// The value as text by the column's format ("{0:N2}" or "N2"); no format gives its plain text.
		/// </summary>
		public static string GetFormattedData(object data, string format)
		{
			if (data == null || data is DBNull)
				return string.Empty;
			if (string.IsNullOrEmpty(format))
				return Convert.ToString(data, CultureInfo.CurrentCulture);
			if (format.Contains("{0"))
				return string.Format(CultureInfo.CurrentCulture, format, data);
			IFormattable formattable = data as IFormattable;
			return formattable != null ? formattable.ToString(format, CultureInfo.CurrentCulture) : data.ToString();
		}

		public Brush GetCellForeground(int rowIndex, int columnIndex)
		{
			Brush columnBrush = GetColumnForeground(columnIndex);
			if (DataSourceAdapter == null)
				return columnBrush;
			return DataSourceAdapter.GetForeground(this, rowIndex, columnIndex, columnBrush);
		}

		/// <summary>
		/// The sum of the column's numeric values over all data rows.
		/// </summary>
		public decimal GetColumnSumAbove(int dataSourceColumnIndex)
		{
			int columnIndex = GetSpreadsheetColumnIndex(dataSourceColumnIndex);
			decimal sum = 0;
			for (int rowIndex = 0; rowIndex <= LastDataSourceRowIndex; rowIndex++)
			{
				object value = GetDataAt(rowIndex, columnIndex);
				if (value is IConvertible && !(value is string) && !(value is DateTime) && !(value is bool))
					sum += Convert.ToDecimal(value, CultureInfo.InvariantCulture);
			}
			return sum;
		}

		/// <summary>
		/// Copies the selected cells to the clipboard as tab-separated text, a row a line.
		/// </summary>
		public void Copy()
		{
			StringBuilder text = new StringBuilder();
			for (int rowIndex = 0; rowIndex <= LastDataSourceRowIndex; rowIndex++)
			{
				List<string> cells = new List<string>();
				for (int columnIndex = 0; columnIndex <= LastDataSourceColumnIndex; columnIndex++)
					if (selection.GetCellSelected(rowIndex, columnIndex) && GetColumnVisible(columnIndex))
						cells.Add(GetFormattedDataAt(rowIndex, columnIndex));
				if (cells.Count > 0)
					text.AppendLine(string.Join("\t", cells));
			}
			if (text.Length > 0)
				Clipboard.SetText(text.ToString());
		}

		public void CanExecuteCopyCommand(CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = selection.IsSomethingSelected;
		}

		public void CanExecuteSelectToLastRowCommand(CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = selection.IsSomethingSelected && LastDataSourceRowIndex >= 0;
		}

		/// <summary>
		/// Stretches the selection down to the last data row: selected rows from the first of them, a range or a cell
		/// in its columns.
		/// </summary>
		public void ExecuteSelectToLastRow(ExecutedRoutedEventArgs e)
		{
			if (selection.SelectedRows.Count > 0)
			{
				selection.SelectRow(selection.SelectedRows[0], SelectionAction.Override);
				selection.SelectRow(LastDataSourceRowIndex, SelectionAction.AddShift);
			}
			else if (selection.SelectedRange.IsSelected)
				selection.SelectRange(selection.SelectedRange.RowFrom, LastDataSourceRowIndex, selection.SelectedRange.ColumnFrom, selection.SelectedRange.ColumnTo, SelectionAction.Override);
			else if (selection.LastSelectedCell != CellIndex.None)
			{
				CellIndex cell = selection.LastSelectedCell;
				selection.SelectRange(cell.RowIndex, LastDataSourceRowIndex, cell.ColumnIndex, cell.ColumnIndex, SelectionAction.Override);
			}
			e.Handled = true;
		}

		/// <summary>
		/// Writes the visible columns, titles in the first row, into a new sheet of the Excel file; appendSheet adds
		/// the sheet to an existing file, else the file is written anew.
		/// </summary>
		public void SaveToExcel(string fileName, string sheetName, bool appendSheet)
		{
			NativeExcel.IWorkbook book = appendSheet && File.Exists(fileName) ? NativeExcel.Factory.OpenWorkbook(fileName) : NativeExcel.Factory.CreateWorkbook();
			NativeExcel.IWorksheet sheet = book.Worksheets.Add();
			if (!string.IsNullOrEmpty(sheetName))
				sheet.Name = sheetName;
			int excelColumn = 1;
			for (int columnIndex = 0; columnIndex <= LastDataSourceColumnIndex; columnIndex++)
			{
				if (!GetColumnVisible(columnIndex))
					continue;
				sheet.Cells[1, excelColumn].Value = GetColumnTitle(columnIndex);
				for (int rowIndex = 0; rowIndex <= LastDataSourceRowIndex; rowIndex++)
				{
					object value = GetDataAt(rowIndex, columnIndex);
					sheet.Cells[rowIndex + 2, excelColumn].Value = value is IConvertible ? value : GetFormattedDataAt(rowIndex, columnIndex);
				}
				excelColumn++;
			}
			book.SaveAs(fileName);
		}

		internal void AcceptCellSelect(SpreadsheetCell cell)
		{
			if (CellSelect != null)
				CellSelect(this, new SpreadsheetCellEventArgs(cell));
		}

		internal void AcceptCellDoubleClick(SpreadsheetCell cell)
		{
			if (CellDoubleClick != null)
				CellDoubleClick(this, new SpreadsheetCellEventArgs(cell));
		}

		public void ScrollColumnIntoView(int columnIndex)
		{
			virtualView.ScrollColumnIntoView(columnIndex);
		}

		#endregion

		#region Column properties

		private T GetColumnProperty<T>(SpreadsheetProperty property, int columnIndex)
		{
			return columnProperties.GetPropertyValue<T>(property, columnIndex);
		}

		private void SetColumnProperty<T>(SpreadsheetProperty property, int columnIndex, T value)
		{
			T oldValue = columnProperties.SetPropertyValue(property, columnIndex, value);
			if (object.Equals(oldValue, value))
				return;
			if (property == ColumnWidthProperty || property == ColumnVisibleProperty)
				SaveState();
			if (ColumnPropertyChanged != null)
				ColumnPropertyChanged(this, new SpreadsheetPropertyChangedEventArgs(property, columnIndex));
		}

		public double GetColumnWidth(int columnIndex) { return GetColumnProperty<double>(ColumnWidthProperty, columnIndex); }
		public void SetColumnWidth(int columnIndex, double value) { SetColumnProperty(ColumnWidthProperty, columnIndex, value); }
		public string GetColumnName(int columnIndex) { return GetColumnProperty<string>(ColumnNameProperty, columnIndex); }
		public void SetColumnName(int columnIndex, string value) { SetColumnProperty(ColumnNameProperty, columnIndex, value); }
		public string GetColumnTitle(int columnIndex) { return GetColumnProperty<string>(ColumnTitleProperty, columnIndex) ?? GetColumnName(columnIndex); }
		public void SetColumnTitle(int columnIndex, string value) { SetColumnProperty(ColumnTitleProperty, columnIndex, value); }
		public string GetColumnFormat(int columnIndex) { return GetColumnProperty<string>(ColumnFormatProperty, columnIndex); }
		public void SetColumnFormat(int columnIndex, string value) { SetColumnProperty(ColumnFormatProperty, columnIndex, value); }
		public bool GetColumnReadOnly(int columnIndex) { return GetColumnProperty<bool>(ColumnReadOnlyProperty, columnIndex); }
		public void SetColumnReadOnly(int columnIndex, bool value) { SetColumnProperty(ColumnReadOnlyProperty, columnIndex, value); }
		public bool GetColumnVisible(int columnIndex) { return GetColumnProperty<bool>(ColumnVisibleProperty, columnIndex); }
		public void SetColumnVisible(int columnIndex, bool value) { SetColumnProperty(ColumnVisibleProperty, columnIndex, value); }
		public bool GetColumnFreezed(int columnIndex) { return GetColumnProperty<bool>(ColumnFreezedProperty, columnIndex); }
		public void SetColumnFreezed(int columnIndex, bool value) { SetColumnProperty(ColumnFreezedProperty, columnIndex, value); }
		public TextAlignment GetColumnAlignment(int columnIndex) { return GetColumnProperty<TextAlignment>(ColumnAlignmentProperty, columnIndex); }
		public void SetColumnAlignment(int columnIndex, TextAlignment value) { SetColumnProperty(ColumnAlignmentProperty, columnIndex, value); }
		public Brush GetColumnForeground(int columnIndex) { return GetColumnProperty<Brush>(ColumnForegroundProperty, columnIndex); }
		public void SetColumnForeground(int columnIndex, Brush value) { SetColumnProperty(ColumnForegroundProperty, columnIndex, value); }
		public Brush GetColumnBackground(int columnIndex) { return GetColumnProperty<Brush>(ColumnBackgroundProperty, columnIndex); }
		public void SetColumnBackground(int columnIndex, Brush value) { SetColumnProperty(ColumnBackgroundProperty, columnIndex, value); }
		public void SetColumnType(int columnIndex, Type value) { SetColumnProperty(ColumnTypeProperty, columnIndex, value); }

		#endregion

		public event SpreadsheetPropertyChangedEventHandler ColumnPropertyChanged;
		public event SpreadsheetPropertyChangedEventHandler RowPropertyChanged;
		public event SpreadsheetCellEventHandler CellSelect;
		public event SpreadsheetCellEventHandler CellDoubleClick;
		public event SpreadsheetCellChangedEventHandler CellChanged;

		/// <summary>
		/// The saved settings of a spreadsheet, kept in SpreadsheetStateStorage under its StateId.
		/// </summary>
		public class SpreadsheetSaveState
		{
			public SpreadsheetSaveState()
			{
				ColumnOrder = new List<int>();
				ColumnWidths = new List<double>();
				ColumnVisibles = new List<bool>();
			}

			public SpreadsheetSaveState(Spreadsheet spreadsheet)
				: this()
			{
				StateId = spreadsheet.StateId;
				for (int i = 0; i <= spreadsheet.LastDataSourceColumnIndex; i++)
				{
					ColumnOrder.Add(spreadsheet.GetDataSourceColumnIndex(i));
					ColumnWidths.Add(spreadsheet.GetColumnWidth(i));
					ColumnVisibles.Add(spreadsheet.GetColumnVisible(i));
				}
			}

			public string StateId { get; set; }

			/// <summary>
			/// The data source column of each spreadsheet column.
			/// </summary>
			public List<int> ColumnOrder { get; set; }

			public List<double> ColumnWidths { get; set; }

			public List<bool> ColumnVisibles { get; set; }

			internal void ApplyTo(Spreadsheet spreadsheet)
			{
				spreadsheet.columnIndexRenumeration.Clear();
				for (int i = 0; i < ColumnOrder.Count; i++)
					if (ColumnOrder[i] != i)
						spreadsheet.columnIndexRenumeration.Add(i, ColumnOrder[i]);
				for (int i = 0; i < ColumnWidths.Count && i < ColumnVisibles.Count; i++)
				{
					spreadsheet.SetColumnWidth(i, ColumnWidths[i]);
					spreadsheet.SetColumnVisible(i, ColumnVisibles[i]);
				}
				spreadsheet.virtualView.InvalidateSpreadsheet();
			}
		}
	}
}
