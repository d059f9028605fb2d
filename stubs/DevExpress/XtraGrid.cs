// Stand-in for DevExpress.XtraGrid (DevExpress WinForms grid): a GridControl shows its main view in a WinForms
// DataGridView bound to the DataSource; a GridView gives the columns (FieldName, Caption, VisibleIndex) and reads and
// edits the rows by handle (the row's index in the list). Detail views (levels) are kept but not shown. Only the
// members the designer (073) calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public delegate void ViewFocusEventHandler(object sender, ViewFocusEventArgs e);

	public class ViewFocusEventArgs : EventArgs
	{
		public ViewFocusEventArgs(BaseView previousView, BaseView view) { PreviousView = previousView; View = view; }
		public BaseView PreviousView { get; private set; }
		public BaseView View { get; private set; }
	}

	public delegate void ViewOperationEventHandler(object sender, ViewOperationEventArgs e);

	public class ViewOperationEventArgs : EventArgs
	{
		public ViewOperationEventArgs(BaseView view) { View = view; }
		public BaseView View { get; private set; }
	}

	public class GridLevelNode
	{
		public string RelationName { get; set; }
		public BaseView LevelTemplate { get; set; }
		public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
	}

	public class GridLevelNodeCollection : List<GridLevelNode>
	{
		public new void AddRange(IEnumerable<GridLevelNode> nodes) { base.AddRange(nodes); }
	}

	public class NavigatorButton
	{
		public bool Visible { get; set; } = true;
		public bool Enabled { get; set; } = true;
		public string Hint { get; set; }
	}

	public class NavigatorButtons
	{
		public NavigatorButton Append { get; } = new NavigatorButton();
		public NavigatorButton CancelEdit { get; } = new NavigatorButton();
		public NavigatorButton Edit { get; } = new NavigatorButton();
		public NavigatorButton EndEdit { get; } = new NavigatorButton();
		public NavigatorButton First { get; } = new NavigatorButton();
		public NavigatorButton Last { get; } = new NavigatorButton();
		public NavigatorButton Next { get; } = new NavigatorButton();
		public NavigatorButton NextPage { get; } = new NavigatorButton();
		public NavigatorButton Prev { get; } = new NavigatorButton();
		public NavigatorButton PrevPage { get; } = new NavigatorButton();
		public NavigatorButton Remove { get; } = new NavigatorButton();
		public bool EnabledAutoRepeat { get; set; }
	}

	public class ControlNavigator
	{
		public NavigatorButtons Buttons { get; } = new NavigatorButtons();
		public string Name { get; set; }
		public DevExpress.XtraEditors.NavigatorButtonsTextLocation TextLocation { get; set; }
		public bool Visible { get; set; }
	}

	public class ViewRepositoryCollection : List<BaseView>
	{
		public new void AddRange(IEnumerable<BaseView> views) { foreach (BaseView v in views) if (!Contains(v)) Add(v); }
	}

	/// <summary>Shows its main view's rows in a DataGridView bound to DataSource.</summary>
	public partial class GridControl : UserControl, ISupportInitialize
	{
		readonly DataGridView grid = new DataGridView();
		readonly BindingSource binding = new BindingSource();
		BaseView mainView;
		object dataSource;
		int updateCount;

		public GridControl()
		{
			grid.Dock = DockStyle.Fill;
			grid.AutoGenerateColumns = false;
			grid.AllowUserToAddRows = false;
			grid.AllowUserToDeleteRows = false;
			grid.RowHeadersVisible = false;
			grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			grid.BackgroundColor = SystemColors.Window;
			grid.DataError += (s, e) => e.ThrowException = false;
			grid.KeyDown += (s, e) => OnKeyDown(e);
			grid.MouseDown += (s, e) => OnMouseDown(e);
			grid.DoubleClick += (s, e) => OnDoubleClick(e);
			grid.Click += (s, e) => OnClick(e);
			Controls.Add(grid);
		}

		public BaseView MainView
		{
			get { return mainView; }
			set { mainView = value; if (value != null) { value.GridControl = this; value.Attach(grid, binding); } }
		}

		public BaseView FocusedView { get { return mainView; } set { } }
		public BaseView DefaultView { get { return mainView; } }
		public ViewRepositoryCollection ViewCollection { get; } = new ViewRepositoryCollection();
		public GridLevelNode LevelTree { get; } = new GridLevelNode();
		public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
		public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
		public bool UseEmbeddedNavigator { get; set; }
		public bool ShowOnlyPredefinedDetails { get; set; }
		public string DataMember { get; set; }
		public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
		public object MenuManager { get; set; }
		public event ViewFocusEventHandler FocusedViewChanged;
		public event ViewOperationEventHandler ViewRegistered;

		internal DataGridView Grid { get { return grid; } }

		public object DataSource
		{
			get { return dataSource; }
			set
			{
				dataSource = value;
				binding.DataSource = value == null ? new List<object>() : value is IList && !(value is IBindingList) && !(value is ITypedList) ? new IndexedList((IList)value) : value;
				if (mainView != null) mainView.OnDataSourceChanged();
				DataSourceChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public void BeginInit() { }
		public void EndInit() { }
		public void BeginUpdate() { updateCount++; }
		public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0) RefreshDataSource(); }
		public void RefreshDataSource() { binding.ResetBindings(false); }
		public void ForceInitialize() { }
		public void ShowPrintPreview() { }
		public void Print() { }
		internal void RaiseFocusedViewChanged(BaseView previous, BaseView view) { if (FocusedViewChanged != null) FocusedViewChanged(this, new ViewFocusEventArgs(previous, view)); }
		public event ViewOperationEventHandler ViewRemoved;
		public event EventHandler DataSourceChanged;

		/// <summary>
		/// A bound list read by index. Mono's BindingSource enumerates a list to learn its item type and never disposes the
		/// enumerator, so a list whose enumerator holds a lock until disposed (the model's ThreadSafeCollection holds its
		/// reader lock) would refuse every later write on the forms' thread.
		/// </summary>
		internal sealed class IndexedList : IList, ITypedList
		{
			internal readonly IList List;
			readonly Type itemType;
			internal IndexedList(IList list)
			{
				List = list;
				foreach (Type i in list.GetType().GetInterfaces())
					if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)) itemType = i.GetGenericArguments()[0];
			}
			public IEnumerator GetEnumerator() { for (int i = 0; i < List.Count; i++) yield return List[i]; }
			public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors) { return TypeDescriptor.GetProperties(itemType ?? typeof(object)); }
			public string GetListName(PropertyDescriptor[] listAccessors) { return ""; }
			public object this[int index] { get { return List[index]; } set { List[index] = value; } }
			public int Count { get { return List.Count; } }
			public bool IsReadOnly { get { return List.IsReadOnly; } }
			public bool IsFixedSize { get { return List.IsFixedSize; } }
			public object SyncRoot { get { return List.SyncRoot; } }
			public bool IsSynchronized { get { return List.IsSynchronized; } }
			public int Add(object value) { return List.Add(value); }
			public void Clear() { List.Clear(); }
			public bool Contains(object value) { return List.Contains(value); }
			public int IndexOf(object value) { return List.IndexOf(value); }
			public void Insert(int index, object value) { List.Insert(index, value); }
			public void Remove(object value) { List.Remove(value); }
			public void RemoveAt(int index) { List.RemoveAt(index); }
			public void CopyTo(Array array, int index) { List.CopyTo(array, index); }
		}
	}

}

namespace DevExpress.XtraGrid.Columns
{
	public class OptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public DevExpress.Utils.DefaultBoolean AllowSort { get; set; }
		public bool AllowSize { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool ReadOnly { get; set; }
		public bool FixedWidth { get; set; }
		public bool ShowInCustomizationForm { get; set; } = true;
	}

	public class OptionsColumnFilter
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowAutoFilter { get; set; } = true;
	}

	public class ColumnFilterInfo
	{
		public ColumnFilterInfo() { }
		public ColumnFilterInfo(string filterString) { FilterString = filterString; }
		public ColumnFilterInfo(object value) { Value = value; }
		public ColumnFilterInfo(string filterString, string displayText) : this(filterString) { }
		public string FilterString { get; set; }
		public object Value { get; set; }
	}

	public class GridColumn : Component
	{
		int visibleIndex = -1;
		string caption;

		public BaseView View { get; internal set; }
		public string Name { get; set; }
		public string FieldName { get; set; }
		public string Caption { get { return caption ?? FieldName; } set { caption = value; View?.ColumnsChanged(); } }
		public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; View?.ColumnsChanged(); } }
		public bool Visible { get { return visibleIndex >= 0; } set { VisibleIndex = value ? Math.Max(visibleIndex, 0) : -1; } }
		public int Width { get; set; } = 75;
		public int MinWidth { get; set; }
		public int AbsoluteIndex { get; internal set; }
		public string ToolTip { get; set; }
		public RepositoryItem ColumnEdit { get; set; }
		public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
		public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
		public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
		public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
		public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
		public int SortIndex { get; set; } = -1;
		public ColumnFilterInfo FilterInfo { get; set; } = new ColumnFilterInfo();
		public Type ColumnType { get; set; }
		public int GroupIndex { get; set; } = -1;
		public void BestFit() { }
		internal DataGridViewColumn Shown { get; set; }
		public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
	}

	public class GridColumnCollection : CollectionBase
	{
		readonly BaseView view;
		internal GridColumnCollection(BaseView view) { this.view = view; }
		public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
		public GridColumn this[string fieldName] { get { return ColumnByFieldName(fieldName); } }
		public GridColumn Add() { var c = new GridColumn(); Add(c); return c; }
		public void Add(GridColumn column) { column.View = view; column.AbsoluteIndex = Count; List.Add(column); view.ColumnsChanged(); }
		public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) { c.View = view; c.AbsoluteIndex = Count; List.Add(c); } view.ColumnsChanged(); }
		public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName, VisibleIndex = Count }; Add(c); return c; }
		public GridColumn AddVisible(string fieldName) { return AddField(fieldName); }
		public GridColumn AddVisible(string fieldName, string caption) { var c = AddField(fieldName); c.Caption = caption; return c; }
		public void Remove(GridColumn column) { List.Remove(column); view.ColumnsChanged(); }
		public int IndexOf(GridColumn column) { return List.IndexOf(column); }
		public bool Contains(GridColumn column) { return List.Contains(column); }
		protected override void OnClearComplete() { view.ColumnsChanged(); }
		public GridColumn ColumnByFieldName(string fieldName)
		{
			foreach (GridColumn c in List) if (c.FieldName == fieldName) return c;
			return null;
		}
		public GridColumn ColumnByName(string name)
		{
			foreach (GridColumn c in List) if (c.Name == name) return c;
			return null;
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public enum ShowButtonModeEnum { Default, ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
	public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
	public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);
	public delegate void ValidateRowEventHandler(object sender, ValidateRowEventArgs e);
	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);
	public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);
	public delegate void RowObjectEventHandler(object sender, RowObjectEventArgs e);
	public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);

	public class CellValueChangedEventArgs : EventArgs
	{
		public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
		public int RowHandle { get; private set; }
		public GridColumn Column { get; private set; }
		public object Value { get; private set; }
	}

	public class FocusedRowChangedEventArgs : EventArgs
	{
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { PrevFocusedRowHandle = prevFocusedRowHandle; FocusedRowHandle = focusedRowHandle; }
		public int PrevFocusedRowHandle { get; private set; }
		public int FocusedRowHandle { get; private set; }
	}

	public class FocusedColumnChangedEventArgs : EventArgs
	{
		public FocusedColumnChangedEventArgs(GridColumn prevFocusedColumn, GridColumn focusedColumn) { PrevFocusedColumn = prevFocusedColumn; FocusedColumn = focusedColumn; }
		public GridColumn PrevFocusedColumn { get; private set; }
		public GridColumn FocusedColumn { get; private set; }
	}

	public class CustomColumnDisplayTextEventArgs : EventArgs
	{
		public CustomColumnDisplayTextEventArgs(int listSourceRowIndex, GridColumn column, object value, string displayText)
		{
			ListSourceRowIndex = listSourceRowIndex; Column = column; Value = value; DisplayText = displayText;
		}
		public int ListSourceRowIndex { get; private set; }
		public GridColumn Column { get; private set; }
		public object Value { get; private set; }
		public string DisplayText { get; set; }
		/// <summary>The row's handle (the stand-in's rows are the data source's, in its order).</summary>
		public int RowHandle { get { return ListSourceRowIndex; } }
	}

	public class RowObjectEventArgs : EventArgs
	{
		public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
		public int RowHandle { get; private set; }
		public object Row { get; private set; }
	}

	public class ValidateRowEventArgs : RowObjectEventArgs
	{
		public ValidateRowEventArgs(int rowHandle, object row) : base(rowHandle, row) { Valid = true; }
		public bool Valid { get; set; }
		public string ErrorText { get; set; }
	}

	public class InvalidRowExceptionEventArgs : DevExpress.XtraEditors.Controls.ExceptionEventArgs
	{
		public InvalidRowExceptionEventArgs(int rowHandle, object row, string errorText) : base(errorText, null) { RowHandle = rowHandle; Row = row; }
		public int RowHandle { get; private set; }
		public object Row { get; private set; }
	}

	public class InitNewRowEventArgs : EventArgs
	{
		public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
		public int RowHandle { get; private set; }
	}

	public class RowCellCustomDrawEventArgs : EventArgs
	{
		public RowCellCustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, int rowHandle, GridColumn column, object value, string displayText)
		{
			Cache = cache; Bounds = bounds; Appearance = appearance; RowHandle = rowHandle; Column = column; CellValue = value; DisplayText = displayText;
		}
		public GraphicsCache Cache { get; private set; }
		public Graphics Graphics { get { return Cache.Graphics; } }
		public Rectangle Bounds { get; private set; }
		public AppearanceObject Appearance { get; private set; }
		public int RowHandle { get; private set; }
		public GridColumn Column { get; private set; }
		public object CellValue { get; private set; }
		public string DisplayText { get; set; }
		public bool Handled { get; set; }
	}

	public class ViewAppearances
	{
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
		public AppearanceObject Empty { get; } = new AppearanceObject();
		public AppearanceObject EvenRow { get; } = new AppearanceObject();
		public AppearanceObject OddRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedCell { get; } = new AppearanceObject();
		public AppearanceObject ViewCaption { get; } = new AppearanceObject();
	}

	/// <summary>A view of the rows of its grid control's data source.</summary>
	public abstract class BaseView : Component, ISupportInitialize
	{
		protected DataGridView grid;
		protected BindingSource binding;
		int lastFocused = GridControl.InvalidRowHandle;
		bool loading;

		public GridControl GridControl { get; set; }
		public string Name { get; set; }
		public string ViewCaption { get; set; }
		public string LevelName { get; set; }
		public BaseView ParentView { get; internal set; }
		/// <summary>The pattern a detail clone was made from: the grid's main view has none (no clones here: a pattern view is its own).</summary>
		public BaseView SourceView { get { return GridControl != null && GridControl.MainView == this ? null : this; } }
		public object Tag { get; set; }
		public bool IsDetailView { get { return ParentView != null; } }
		public object DataSource { get { return binding == null ? null : binding.DataSource is GridControl.IndexedList ? ((GridControl.IndexedList)binding.DataSource).List : binding.DataSource; } }
		public ViewAppearances Appearance { get; } = new ViewAppearances();
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event EventHandler DataSourceChanged;

		public void BeginInit() { }
		public void EndInit() { }
		public void BeginUpdate() { if (grid != null) grid.SuspendLayout(); }
		public void EndUpdate() { if (grid != null) grid.ResumeLayout(); }
		public void BeginDataUpdate() { BeginUpdate(); }
		public void EndDataUpdate() { EndUpdate(); RefreshData(); }
		public void BeginSort() { }
		public void EndSort() { }
		public void LayoutChanged() { if (grid != null) grid.Invalidate(); }
		public void Invalidate() { LayoutChanged(); }

		internal virtual void Attach(DataGridView grid, BindingSource binding)
		{
			this.grid = grid;
			this.binding = binding;
			grid.DataSource = binding;
			grid.CurrentCellChanged += (s, e) => { if (!loading) RaiseFocusedRowChanged(); };
			ColumnsChanged();
		}

		internal virtual void ColumnsChanged() { }

		internal void OnDataSourceChanged()
		{
			loading = true;
			try { ColumnsChanged(); }
			finally { loading = false; }
			RaiseFocusedRowChanged();
			if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
		}

		void RaiseFocusedRowChanged()
		{
			int now = FocusedRowHandle;
			if (now == lastFocused) return;
			int prev = lastFocused;
			lastFocused = now;
			if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, now));
		}

		IList List { get { return binding == null ? null : binding.List; } }

		public virtual int RowCount { get { return List == null ? 0 : List.Count; } }
		public int DataRowCount { get { return RowCount; } }

		public virtual int FocusedRowHandle
		{
			get { return grid != null && grid.CurrentCell != null ? grid.CurrentCell.RowIndex : (RowCount > 0 && grid != null && grid.CurrentRow != null ? grid.CurrentRow.Index : GridControl.InvalidRowHandle); }
			set
			{
				if (grid == null || value < 0 || value >= grid.Rows.Count) return;
				int col = grid.CurrentCell != null ? grid.CurrentCell.ColumnIndex : FirstVisibleColumn();
				if (col < 0) return;
				try { grid.CurrentCell = grid.Rows[value].Cells[col]; } catch (InvalidOperationException) { }
				RaiseFocusedRowChanged();
			}
		}

		int FirstVisibleColumn()
		{
			foreach (DataGridViewColumn c in grid.Columns) if (c.Visible) return c.Index;
			return -1;
		}

		public object GetRow(int rowHandle)
		{
			IList list = List;
			return list != null && rowHandle >= 0 && rowHandle < list.Count ? list[rowHandle] : null;
		}

		public object GetFocusedRow() { return GetRow(FocusedRowHandle); }
		public DataRow GetDataRow(int rowHandle) { var v = GetRow(rowHandle) as DataRowView; return v == null ? null : v.Row; }
		public DataRow GetFocusedDataRow() { return GetDataRow(FocusedRowHandle); }
		public int GetDataSourceRowIndex(int rowHandle) { return rowHandle; }
		public int GetRowHandle(int dataSourceIndex) { return dataSourceIndex; }
		public bool IsValidRowHandle(int rowHandle) { return rowHandle >= 0 && rowHandle < RowCount; }
		public bool IsNewItemRow(int rowHandle) { return rowHandle == GridControl.NewItemRowHandle; }

		internal PropertyDescriptor Property(string fieldName)
		{
			if (binding == null || string.IsNullOrEmpty(fieldName)) return null;
			return binding.GetItemProperties(null).Find(fieldName, true);
		}

		public object GetRowCellValue(int rowHandle, string fieldName)
		{
			object row = GetRow(rowHandle);
			PropertyDescriptor p = Property(fieldName);
			return row == null || p == null ? null : p.GetValue(row);
		}

		public void SetRowCellValue(int rowHandle, string fieldName, object value)
		{
			object row = GetRow(rowHandle);
			PropertyDescriptor p = Property(fieldName);
			if (row == null || p == null) return;
			p.SetValue(row, value);
			if (grid != null) grid.InvalidateRow(rowHandle);
		}

		public void RefreshData() { if (binding != null) binding.ResetBindings(false); }
		public void RefreshRow(int rowHandle) { if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count) grid.InvalidateRow(rowHandle); }

		public virtual void DeleteRow(int rowHandle)
		{
			IList list = List;
			if (list != null && !list.IsFixedSize && !list.IsReadOnly && rowHandle >= 0 && rowHandle < list.Count) binding.RemoveAt(rowHandle);
		}

		public void DeleteSelectedRows()
		{
			int[] rows = GetSelectedRows();
			Array.Sort(rows);
			for (int i = rows.Length - 1; i >= 0; i--) DeleteRow(rows[i]);
		}

		public int[] GetSelectedRows()
		{
			if (grid == null) return new int[0];
			var rows = new List<int>();
			foreach (DataGridViewRow r in grid.SelectedRows) rows.Add(r.Index);
			if (rows.Count == 0 && FocusedRowHandle >= 0) rows.Add(FocusedRowHandle);
			rows.Sort();
			return rows.ToArray();
		}

		public void SelectRow(int rowHandle) { if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count) grid.Rows[rowHandle].Selected = true; }
		public void UnselectRow(int rowHandle) { if (grid != null && rowHandle >= 0 && rowHandle < grid.Rows.Count) grid.Rows[rowHandle].Selected = false; }
		public void ClearSelection() { if (grid != null) grid.ClearSelection(); }
		public void SelectAll() { if (grid != null) grid.SelectAll(); }
		public void MoveFirst() { FocusedRowHandle = 0; }
		public void MoveLast() { FocusedRowHandle = RowCount - 1; }
		public void MoveNext() { FocusedRowHandle = FocusedRowHandle + 1; }
		public void MovePrev() { FocusedRowHandle = FocusedRowHandle - 1; }
		public bool UpdateCurrentRow() { if (grid != null) grid.EndEdit(); if (binding != null) binding.EndEdit(); return true; }
		public void CloseEditor() { if (grid != null) grid.EndEdit(); }
		public bool PostEditor() { if (grid != null) grid.EndEdit(); return true; }
		public bool ValidateEditor() { return grid == null || grid.EndEdit(); }
		public void HideEditor() { if (grid != null) grid.CancelEdit(); }
		public void CancelUpdateCurrentRow() { if (binding != null) binding.CancelEdit(); }
		public void ShowEditor() { if (grid != null) grid.BeginEdit(true); }
		public void Focus() { if (grid != null) grid.Focus(); }
		public bool IsFocusedView { get { return GridControl != null && GridControl.FocusedView == this; } }
	}



}

namespace DevExpress.XtraGrid
{
	public partial class GridControl
	{
		public const int InvalidRowHandle = int.MinValue;
		public const int NewItemRowHandle = int.MinValue + 1;
		public const int AutoFilterRowHandle = int.MinValue + 2;
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum NewItemRowPosition { None, Top, Bottom }

	public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
	public delegate void MasterRowEmptyEventHandler(object sender, MasterRowEmptyEventArgs e);
	public delegate void MasterRowGetChildListEventHandler(object sender, MasterRowGetChildListEventArgs e);
	public delegate void MasterRowGetRelationCountEventHandler(object sender, MasterRowGetRelationCountEventArgs e);
	public delegate void MasterRowGetRelationNameEventHandler(object sender, MasterRowGetRelationNameEventArgs e);
	public delegate void MasterRowGetLevelDefaultViewEventHandler(object sender, MasterRowGetLevelDefaultViewEventArgs e);
	public delegate void CustomMasterRowEventHandler(object sender, CustomMasterRowEventArgs e);

	public class RowCellStyleEventArgs : EventArgs
	{
		public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; Appearance = appearance; }
		public int RowHandle { get; private set; }
		public GridColumn Column { get; private set; }
		public AppearanceObject Appearance { get; private set; }
	}

	public class CustomMasterRowEventArgs : EventArgs
	{
		public CustomMasterRowEventArgs(int rowHandle, int relationIndex) { RowHandle = rowHandle; RelationIndex = relationIndex; }
		public int RowHandle { get; private set; }
		public int RelationIndex { get; private set; }
	}

	public class MasterRowEmptyEventArgs : CustomMasterRowEventArgs
	{
		public MasterRowEmptyEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
		public bool IsEmpty { get; set; }
	}

	public class MasterRowGetChildListEventArgs : CustomMasterRowEventArgs
	{
		public MasterRowGetChildListEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
		public IList ChildList { get; set; }
	}

	public class MasterRowGetRelationCountEventArgs : EventArgs
	{
		public MasterRowGetRelationCountEventArgs(int rowHandle) { RowHandle = rowHandle; }
		public int RowHandle { get; private set; }
		public int RelationCount { get; set; }
	}

	public class MasterRowGetRelationNameEventArgs : CustomMasterRowEventArgs
	{
		public MasterRowGetRelationNameEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
		public string RelationName { get; set; }
	}

	public class MasterRowGetLevelDefaultViewEventArgs : CustomMasterRowEventArgs
	{
		public MasterRowGetLevelDefaultViewEventArgs(int rowHandle, int relationIndex) : base(rowHandle, relationIndex) { }
		public BaseView DefaultView { get; set; }
	}

	public class GridOptionsView
	{
		public bool ShowGroupPanel { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
		public bool ShowFilterPanel { get; set; } = true;
		public bool ShowColumnHeaders { get; set; } = true;
		public bool ShowIndentAsRowStyle { get; set; }
		public bool ColumnAutoWidth { get; set; } = true;
		public bool ShowAutoFilterRow { get; set; }
		public bool ShowFooter { get; set; }
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowVertLines { get; set; } = true;
		public bool ShowDetailButtons { get; set; } = true;
		public bool RowAutoHeight { get; set; }
		public bool EnableAppearanceEvenRow { get; set; }
		public bool EnableAppearanceOddRow { get; set; }
		public NewItemRowPosition NewItemRowPosition { get; set; }
		public bool ShowNewItemRow { get; set; }
	}

	public class GridOptionsBehavior
	{
		public bool Editable { get; set; } = true;
		public bool ReadOnly { get; set; }
		public bool AllowIncrementalSearch { get; set; }
		public bool AutoSelectAllInEditor { get; set; } = true;
		public bool FocusLeaveOnTab { get; set; }
		public bool AllowAddRows { get; set; } = true;
		public bool AllowDeleteRows { get; set; } = true;
	}

	public class GridOptionsSelection
	{
		public bool MultiSelect { get; set; }
		public bool EnableAppearanceFocusedCell { get; set; } = true;
		public bool EnableAppearanceFocusedRow { get; set; } = true;
		public bool InvertSelection { get; set; }
	}

	public class GridOptionsMenu
	{
		public bool EnableColumnMenu { get; set; } = true;
		public bool EnableFooterMenu { get; set; } = true;
		public bool EnableGroupPanelMenu { get; set; } = true;
	}

	public class GridOptionsNavigation
	{
		public bool AutoFocusNewRow { get; set; }
		public bool EnterMoveNextColumn { get; set; }
		public bool AutoMoveRowFocus { get; set; } = true;
	}

	public class GridOptionsDetail
	{
		public bool AllowExpandEmptyDetails { get; set; }
		public bool EnableMasterViewMode { get; set; } = true;
		public bool ShowDetailTabs { get; set; } = true;
		public bool SmartDetailExpand { get; set; } = true;
	}

	public class GridOptionsCustomization
	{
		public bool AllowFilter { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowColumnMoving { get; set; } = true;
	}

	public class GridOptionsFilter
	{
		public bool AllowFilterEditor { get; set; } = true;
	}

	/// <summary>A grid of rows: its visible columns become DataGridView columns bound by FieldName.</summary>
	public class GridView : ColumnView
	{
		public GridView() { }
		public GridView(GridControl ownerGrid) { GridControl = ownerGrid; }

		public GridOptionsView OptionsView { get; } = new GridOptionsView();
		public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
		public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
		public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
		public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
		public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
		public string NewItemRowText { get; set; }
		public int IndicatorWidth { get; set; } = -1;
		public int RowHeight { get; set; } = -1;
		public bool ActiveFilterEnabled { get; set; } = true;
		public string ActiveFilterString { get; set; }
		public ShowButtonModeEnum ShowButtonMode { get; set; }
		public event RowCellStyleEventHandler RowCellStyle;
		public event RowCellCustomDrawEventHandler CustomDrawCell;
		public event MasterRowEmptyEventHandler MasterRowEmpty;
		public event MasterRowGetChildListEventHandler MasterRowGetChildList;
		public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount;
		public event MasterRowGetRelationNameEventHandler MasterRowGetRelationName;
		public event MasterRowGetRelationNameEventHandler MasterRowGetRelationDisplayCaption;
		public event MasterRowGetLevelDefaultViewEventHandler MasterRowGetLevelDefaultView;
		public event CustomMasterRowEventHandler MasterRowExpanded;
		public event CustomMasterRowEventHandler MasterRowCollapsed;
		public event EventHandler DoubleClick;
		public event EventHandler Click;
		public event KeyEventHandler KeyDown;
		public event KeyPressEventHandler KeyPress;
		public event MouseEventHandler MouseDown;
		public event MouseEventHandler MouseUp;

		internal override void Attach(DataGridView grid, BindingSource binding)
		{
			base.Attach(grid, binding);
			grid.DoubleClick += (s, e) => { if (DoubleClick != null) DoubleClick(this, e); };
			grid.Click += (s, e) => { if (Click != null) Click(this, e); };
			grid.KeyDown += (s, e) => { if (KeyDown != null) KeyDown(this, e); };
			grid.KeyPress += (s, e) => { if (KeyPress != null) KeyPress(this, e); };
			grid.MouseDown += (s, e) => { if (MouseDown != null) MouseDown(this, e); };
			grid.MouseUp += (s, e) => { if (MouseUp != null) MouseUp(this, e); };
			grid.CellFormatting += (s, e) =>
			{
				if (RowCellStyle == null || e.ColumnIndex < 0 || e.RowIndex < 0) return;
				var a = new AppearanceObject();
				RowCellStyle(this, new RowCellStyleEventArgs(e.RowIndex, ColumnOf(e.ColumnIndex), a));
				if (!a.BackColor.IsEmpty) e.CellStyle.BackColor = a.BackColor;
				if (!a.ForeColor.IsEmpty) e.CellStyle.ForeColor = a.ForeColor;
			};
		}

		public bool IsMasterRowEmpty(int rowHandle)
		{
			var e = new MasterRowEmptyEventArgs(rowHandle, 0);
			if (MasterRowEmpty != null) MasterRowEmpty(this, e);
			return e.IsEmpty;
		}

		public int GetRelationCount(int rowHandle)
		{
			var e = new MasterRowGetRelationCountEventArgs(rowHandle);
			if (MasterRowGetRelationCount != null) MasterRowGetRelationCount(this, e);
			return e.RelationCount;
		}

		public string GetRelationName(int rowHandle, int relationIndex)
		{
			var e = new MasterRowGetRelationNameEventArgs(rowHandle, relationIndex);
			if (MasterRowGetRelationName != null) MasterRowGetRelationName(this, e);
			return e.RelationName;
		}

		public string GetRelationDisplayName(int rowHandle, int relationIndex) { return GetRelationName(rowHandle, relationIndex); }
		public BaseView GetDetailView(int rowHandle, int relationIndex) { return null; }
		public bool GetMasterRowExpanded(int rowHandle) { return false; }
		public void SetMasterRowExpanded(int rowHandle, bool expand) { }
		public void ExpandMasterRow(int rowHandle) { }
		public void CollapseMasterRow(int rowHandle) { }
		public void CollapseAllDetails() { }
		public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }

		public void MakeRowVisible(int rowHandle, bool invalidate)
		{
			if (grid == null || rowHandle < 0 || rowHandle >= grid.Rows.Count) return;
			try { grid.FirstDisplayedScrollingRowIndex = rowHandle; } catch (InvalidOperationException) { }
		}

		public void ExpandAllGroups() { }
		public void BestFitColumns() { if (grid != null) grid.AutoResizeColumns(); }
		public void ShowCustomization() { }
		public void AddNewRow() { if (binding != null && binding.AllowNew) { binding.AddNew(); FocusedRowHandle = RowCount - 1; } }

		public ViewInfo.GridHitInfo CalcHitInfo(Point pt)
		{
			var info = new ViewInfo.GridHitInfo();
			if (grid == null) return info;
			DataGridView.HitTestInfo ht = grid.HitTest(pt.X, pt.Y);
			info.RowHandle = ht.RowIndex >= 0 ? ht.RowIndex : GridControl.InvalidRowHandle;
			info.Column = ht.ColumnIndex >= 0 ? ColumnOf(ht.ColumnIndex) : null;
			info.HitTest = ht.Type == DataGridViewHitTestType.ColumnHeader ? ViewInfo.GridHitTest.Column
				: ht.Type == DataGridViewHitTestType.Cell ? ViewInfo.GridHitTest.RowCell
				: ht.Type == DataGridViewHitTestType.RowHeader ? ViewInfo.GridHitTest.RowIndicator : ViewInfo.GridHitTest.EmptyRow;
			return info;
		}
		/// <summary>The view's area: the grid's client rectangle.</summary>
		public System.Drawing.Rectangle ViewRect { get { return GridControl == null ? System.Drawing.Rectangle.Empty : GridControl.ClientRectangle; } }
		public int DetailHeight { get; set; } = 350;
	}

	namespace ViewInfo
	{
		public enum GridHitTest { None, Column, ColumnEdge, ColumnButton, ColumnFilterButton, RowCell, RowIndicator, RowEdge, EmptyRow, Row, GroupPanel }

		public class GridHitInfo
		{
			public GridHitTest HitTest { get; internal set; }
			public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
			public GridColumn Column { get; internal set; }
			public bool InColumn { get { return HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnEdge || HitTest == GridHitTest.ColumnButton; } }
			public bool InRow { get { return RowHandle != GridControl.InvalidRowHandle; } }
			public bool InRowCell { get { return HitTest == GridHitTest.RowCell; } }
			public bool IsValid { get { return HitTest != GridHitTest.None; } }
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	/// <summary>A view with columns: keeps the DataGridView columns in step with its own.</summary>
	public class ColumnView : BaseView
	{
		readonly GridColumnCollection columns;
		GridColumn focusedColumn;
		readonly Dictionary<GridColumn, string> errors = new Dictionary<GridColumn, string>();

		public ColumnView() { columns = new GridColumnCollection(this); }

		public GridColumnCollection Columns { get { return columns; } }
		public DevExpress.XtraEditors.BaseEdit ActiveEditor { get; private set; }
		public bool HasColumnErrors { get { return errors.Count > 0; } }
		public bool IsEditing { get { return grid != null && grid.IsCurrentCellInEditMode; } }
		public bool FocusedRowModified { get { return grid != null && grid.IsCurrentRowDirty; } }
		public DevExpress.XtraEditors.Controls.EditorButton EditingButton { get; private set; }
		public object EditingValue { get { return grid != null && grid.IsCurrentCellInEditMode ? grid.CurrentCell.EditedFormattedValue : null; } set { } }
		public event CellValueChangedEventHandler CellValueChanged;
		public event CellValueChangedEventHandler CellValueChanging;
		public event FocusedColumnChangedEventHandler FocusedColumnChanged;
		public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
		public event ValidateRowEventHandler ValidateRow;
		public event InvalidRowExceptionEventHandler InvalidRowException;
		public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
		public event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler InvalidValueException;
		public event CancelEventHandler ShowingEditor;
		public event EventHandler ShownEditor;
		public event EventHandler HiddenEditor;
		public event RowObjectEventHandler RowUpdated;
		public event InitNewRowEventHandler InitNewRow;

		public GridColumn FocusedColumn
		{
			get { return focusedColumn; }
			set { if (value != null && value.Shown != null && grid != null && grid.CurrentRow != null) grid.CurrentCell = grid.CurrentRow.Cells[value.Shown.Index]; else focusedColumn = value; }
		}

		internal GridColumn ColumnOf(int index)
		{
			foreach (GridColumn c in columns) if (c.Shown != null && c.Shown.Index == index) return c;
			return null;
		}

		internal override void Attach(DataGridView grid, BindingSource binding)
		{
			base.Attach(grid, binding);
			grid.CurrentCellChanged += (s, e) =>
			{
				GridColumn now = grid.CurrentCell == null ? null : ColumnOf(grid.CurrentCell.ColumnIndex);
				if (now == focusedColumn) return;
				GridColumn prev = focusedColumn;
				focusedColumn = now;
				if (FocusedColumnChanged != null) FocusedColumnChanged(this, new FocusedColumnChangedEventArgs(prev, now));
			};
			grid.CellBeginEdit += (s, e) =>
			{
				var c = new CancelEventArgs();
				GridColumn column = ColumnOf(e.ColumnIndex);
				if (column != null && (!column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly)) c.Cancel = true;
				if (ShowingEditor != null) ShowingEditor(this, c);
				e.Cancel = c.Cancel;
				if (!c.Cancel && ShownEditor != null) ShownEditor(this, EventArgs.Empty);
			};
			grid.CellEndEdit += (s, e) => { if (HiddenEditor != null) HiddenEditor(this, EventArgs.Empty); };
			grid.CellValidating += (s, e) =>
			{
				if (ValidatingEditor == null || !grid.IsCurrentCellInEditMode) return;
				var v = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(e.FormattedValue);
				ValidatingEditor(this, v);
				if (!v.Valid)
				{
					var x = new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs(v.ErrorText, null, v.Value);
					if (InvalidValueException != null) InvalidValueException(this, x);
					if (x.ExceptionMode == DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError && !string.IsNullOrEmpty(v.ErrorText)) MessageBox.Show(v.ErrorText);
					e.Cancel = x.ExceptionMode != DevExpress.XtraEditors.Controls.ExceptionMode.Ignore && x.ExceptionMode != DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
				}
			};
			grid.CellValueChanged += (s, e) =>
			{
				if (e.RowIndex < 0) return;
				GridColumn column = ColumnOf(e.ColumnIndex);
				object value = grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
				if (CellValueChanging != null) CellValueChanging(this, new CellValueChangedEventArgs(e.RowIndex, column, value));
				if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(e.RowIndex, column, value));
			};
			grid.RowValidating += (s, e) =>
			{
				if (ValidateRow == null || !grid.IsCurrentRowDirty) return;
				var v = new ValidateRowEventArgs(e.RowIndex, GetRow(e.RowIndex));
				ValidateRow(this, v);
				if (!v.Valid)
				{
					var x = new InvalidRowExceptionEventArgs(e.RowIndex, v.Row, v.ErrorText);
					if (InvalidRowException != null) InvalidRowException(this, x);
					if (x.ExceptionMode == DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError && !string.IsNullOrEmpty(v.ErrorText)) MessageBox.Show(v.ErrorText);
					e.Cancel = x.ExceptionMode != DevExpress.XtraEditors.Controls.ExceptionMode.Ignore && x.ExceptionMode != DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
				}
			};
			grid.RowValidated += (s, e) => { if (RowUpdated != null && e.RowIndex >= 0) RowUpdated(this, new RowObjectEventArgs(e.RowIndex, GetRow(e.RowIndex))); };
			grid.DefaultValuesNeeded += (s, e) => { if (InitNewRow != null) InitNewRow(this, new InitNewRowEventArgs(e.Row.Index)); };
			grid.CellFormatting += (s, e) =>
			{
				if (CustomColumnDisplayText == null || e.ColumnIndex < 0 || e.RowIndex < 0) return;
				GridColumn column = ColumnOf(e.ColumnIndex);
				var d = new CustomColumnDisplayTextEventArgs(e.RowIndex, column, e.Value, e.Value == null ? "" : Convert.ToString(e.Value));
				CustomColumnDisplayText(this, d);
				e.Value = d.DisplayText;
				e.FormattingApplied = true;
			};
		}

		/// <summary>Rebuilds the DataGridView columns from the visible columns when this view is shown.</summary>
		internal override void ColumnsChanged()
		{
			if (grid == null || GridControl == null || GridControl.MainView != this) return;
			var visible = new List<GridColumn>();
			foreach (GridColumn c in columns) { c.Shown = null; if (c.VisibleIndex >= 0) visible.Add(c); }
			visible.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
			grid.Columns.Clear();
			foreach (GridColumn c in visible)
			{
				DataGridViewColumn shown;
				PropertyDescriptor p = Property(c.FieldName);
				if (p != null && (p.PropertyType == typeof(bool) || p.PropertyType == typeof(bool?))) shown = new DataGridViewCheckBoxColumn();
				else shown = new DataGridViewTextBoxColumn();
				shown.DataPropertyName = c.FieldName;
				shown.HeaderText = c.Caption;
				shown.Name = c.Name ?? c.FieldName;
				shown.Width = c.Width;
				shown.ReadOnly = c.OptionsColumn.ReadOnly || !c.OptionsColumn.AllowEdit || (p != null && p.IsReadOnly);
				c.Shown = shown;
				grid.Columns.Add(shown);
			}
			var gv = this as GridView;
			if (gv != null)
			{
				grid.ColumnHeadersVisible = gv.OptionsView.ShowColumnHeaders;
				grid.MultiSelect = gv.OptionsSelection.MultiSelect;
				grid.ReadOnly = !gv.OptionsBehavior.Editable || gv.OptionsBehavior.ReadOnly;
			}
		}

		public virtual object GetRowCellValue(int rowHandle, GridColumn column) { return column == null ? null : GetRowCellValue(rowHandle, column.FieldName); }
		public void SetRowCellValue(int rowHandle, GridColumn column, object value) { if (column != null) SetRowCellValueCore(rowHandle, column, value, false); }

		/// <summary>Writes a cell; an editor's commit comes here with fromEditor set.</summary>
		protected virtual void SetRowCellValueCore(int rowHandle, GridColumn column, object value, bool fromEditor)
		{
			SetRowCellValue(rowHandle, column.FieldName, value);
		}
		public object GetFocusedRowCellValue(string fieldName) { return GetRowCellValue(FocusedRowHandle, fieldName); }
		public object GetFocusedRowCellValue(GridColumn column) { return GetRowCellValue(FocusedRowHandle, column); }
		public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(FocusedRowHandle, column, value); }
		public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(FocusedRowHandle, fieldName, value); }
		public string GetRowCellDisplayText(int rowHandle, GridColumn column) { object v = GetRowCellValue(rowHandle, column); return column == null ? "" : column.DisplayFormat.GetDisplayText(v); }
		public string GetFocusedDisplayText() { return GetRowCellDisplayText(FocusedRowHandle, FocusedColumn); }

		public void SetColumnError(GridColumn column, string errorText)
		{
			if (column == null) return;
			if (string.IsNullOrEmpty(errorText)) errors.Remove(column); else errors[column] = errorText;
			if (grid != null && grid.CurrentRow != null && column.Shown != null) grid.CurrentRow.Cells[column.Shown.Index].ErrorText = errorText;
		}

		public string GetColumnError(GridColumn column) { string e; return column != null && errors.TryGetValue(column, out e) ? e : ""; }
		public void ClearColumnErrors() { errors.Clear(); if (grid != null && grid.CurrentRow != null) foreach (DataGridViewCell c in grid.CurrentRow.Cells) c.ErrorText = ""; }
		public void PopulateColumns() { }
	}
}




