/*
 * Shows either warehouse cells or a document table in an editable DevExpress grid, and validates
 * and saves the edits. The constructor that is used fixes the mode: with a CellsAccessor it builds
 * four fixed cell columns, and with a DocumentTableInfo alone it builds one column per writable
 * field and records the key fields. OnLoad calls RefreshTable, which binds the grid to a
 * BindingList over the cells, to the connector's TableAccessor, or to a file-backed TableAccessor.
 * Editor and row validators convert values and check barcode, ID or key uniqueness, and any
 * committed edit sets the shared changed flag. That flag makes refresh, sort, search and close ask
 * before discarding edits, and Save clears it by committing through whichever accessor is active.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Alnotor.Warehouse;
using Alnotor.DataCollection;

using M = MultiLang;

namespace Alnotor.Warehouse.Design
{   
    /// <summary>
    /// The mode is decided once: _cells is non-null in cells mode, and in table mode ta holds the
    /// bound accessor. Most handlers branch on one of these two fields to choose their path.
    /// </summary>
    internal class TableForm : System.Windows.Forms.Form, ITabForm
    {   
        #region Components and related

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem addButtonItem;
        private DevExpress.XtraBars.BarButtonItem removeButtonItem;
        private DevExpress.XtraBars.BarButtonItem removeAllButtonItem;
        private DevExpress.XtraGrid.GridControl gridControl;
        private TableGridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraBars.BarButtonItem saveButtonItem;
        private DevExpress.XtraBars.BarButtonItem refreshButtonItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private System.Windows.Forms.Panel panel1;
        private SearchPanel searchPanel1;
        private System.Windows.Forms.Panel panel2;        
        private System.ComponentModel.Container components;
        #endregion

        #region Private Fields
        /// <summary>
        /// Base filter taken from cells.WhereQuery at construction. SelectionCells reloads with it
        /// when the search is cleared, and puts it in front of every search condition with " And ".
        /// </summary>
        private string persistWhere;
        private string _strWarehouseId;
        /// <summary>
        /// Reassigned with the result of SeleсtCells on refresh and on search, so it holds the set
        /// of cells currently shown rather than the one passed in.
        /// </summary>
        private CellsAccessor _cells;
        private DocumentTableInfo tableInfo;
        private EnvironmentHost host;
        /// <summary>
        /// Dirty flag. SetChanged and SetUnchanged change it together with the " *" title suffix
        /// and the Save button state.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Table-mode data accessor that the grid and gridView.Ta share. It is null in cells mode
        /// and is replaced through setTA after a sort or search.
        /// </summary>
        private TableAccessor ta;
        /// <summary>
        /// Only assigned by RefreshTable in table mode, as an empty DocumentTable named after the
        /// table.
        /// </summary>
        private DocumentTable table;
        /// <summary>
        /// Field names flagged IsSQLKeyIndex, kept in field order. They decide the row uniqueness
        /// check, when Escape is swallowed, and which column gets the editor after Add.
        /// </summary>
        private List<string> tableKeys = new List<string>();
        /// <summary>
        /// Prompt shown as NullText in the editor of a new row. Barcode validation rejects a value
        /// equal to this text, just as it rejects an empty one.
        /// </summary>
        private string enterBarcode = M.TR.Translate("BN55fA-2546", "Enter the barcode");
        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Cells-mode constructor. InitializeComponent must run before CreateCellsColumns because
        /// it creates gridView, whose placeholder column is cleared and replaced.
        /// </summary>
        public TableForm(string strWarehouseId, CellsAccessor cells, DocumentTableInfo tableInfo, EnvironmentHost host)
        {
            this.host = host;
            this.tableInfo = tableInfo;
            this._strWarehouseId = strWarehouseId;
            this._cells = cells;

            this.InitializeComponent();
            this.Text = M.TR.Translate("BLIyCg-1866", "Cells");
            this.CreateCellsColumns();
            persistWhere = cells.WhereQuery;
        }

        /// <summary>
        /// Table-mode constructor. _cells stays null here, and the later branches test exactly that
        /// to take the table path.
        /// </summary>
        public TableForm(DocumentTableInfo tableInfo, EnvironmentHost host)
        {
            this.tableInfo = tableInfo;
            this.host = host;
            this.InitializeComponent();
            this.Text = tableInfo.Name;

            this.CreateColumns();
        }
        #endregion Constructor

        #region Public properties

        public string WarehouseId
        {
            get { return _strWarehouseId; }
        }

        public CellsAccessor Cells
        {
            get { return _cells; }
        }

        public DocumentTableInfo TableInfo
        {
            get { return tableInfo; }
        }

        public EnvironmentHost Host
        {
            get { return host; }
        }
        #endregion Public properties

        #region Private Methods

        /// <summary>
        /// Clears the placeholder column and adds four string columns. Each caption is taken by
        /// position from the comma-split string returned by M.TR.Translate, so that string must
        /// hold at least four comma-separated parts in the same order, or indexing throws.
        /// </summary>
        public void CreateCellsColumns()
        {
            this.gridView.Columns.Clear();

            string[] columnNames = "Name,Barcode,Description,Id".Split(new char[] { ',' });
            string[] localeColumnNames = M.TR.Translate("BLIyBA-1865", "Name,Barcode,Description,Id").Split(new char[] { ',' });
            var index = 0;
            foreach (var cn in columnNames)
            {
                GridColumn gcl = new GridColumn();
                gcl.Name = cn;
                gcl.FieldName = cn;
                gcl.Caption = localeColumnNames[index];
                gcl.Visible = true;
                // VisibleIndex follows list order: Name 0, Barcode 1, Description 2, Id 3.
                // addButtonItem_ItemClick relies on Columns[1] being Barcode.
                gcl.VisibleIndex = index;
                index++;
                gcl.UnboundType = DevExpress.Data.UnboundColumnType.String;

                this.gridView.Columns.Add(gcl);
            }

            // Cells-mode handlers. Row validation checks barcode and ID, editor validation checks
            // the value being typed, and the KeyDown handler controls Escape.
            gridView.ValidateRow += GridView_ValidateRow; ;

            // With NoAction the grid shows no dialog of its own for an invalid row. The column
            // errors set by the validators are the only feedback.
            gridView.InvalidRowException += new InvalidRowExceptionEventHandler(this.GridView_InvalidRowException);

            gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.GridView_ValidatingCellEditor);

            gridView.KeyDown += new KeyEventHandler(GridView_KeyDown);
        }

        /// <summary>
        /// Turns each cell row into a master row with one detail level listing its Fields. Only the
        /// child-list handler is removed before it is added, so it alone is guarded against double
        /// subscription.
        /// </summary>
        private void SubscribeCells()
        {
            gridView.MasterRowGetChildList -= cellView_MasterRowGetChildList;
            gridView.MasterRowGetChildList += cellView_MasterRowGetChildList;
            gridView.MasterRowGetRelationCount += cellView_MasterRowGetRelationCount;
            gridView.MasterRowGetLevelDefaultView += cellView_MasterRowGetLevelDefaultView;
            gridView.OptionsDetail.AllowExpandEmptyDetails = true;            
        }

        private void cellView_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            // Reporting one relation for every row gives each row an expand button.
            // AllowExpandEmptyDetails keeps that button working even when the cell has no fields.
            e.RelationCount = 1;
        }

        /// <summary>
        /// The child list comes from the row focused in the currently focused view, not from the
        /// row handle carried in e.
        /// </summary>
        private void cellView_MasterRowGetChildList(object sender, MasterRowGetChildListEventArgs e)
        {
            GridView node = this.gridControl.FocusedView as GridView;
            if (node == null) return;
            Cell cell = node.GetRow(node.FocusedRowHandle) as Cell;
            if (cell == null) return;
            e.ChildList = cell.Fields;
        }

        void cellView_MasterRowGetLevelDefaultView(object sender, MasterRowGetLevelDefaultViewEventArgs e)
        {
            // A plain GridView is created only when the grid has no default view for the level
            // yet.
            if (e.DefaultView == null)
            {
                GridView view = new GridView(this.gridView.GridControl);
                e.DefaultView = view;
            }
        }

        /// <summary>
        /// Builds one unsortable column per writable field and collects the key field names.
        /// VisibleIndex is the index in the full field list, so a skipped read-only field leaves a
        /// gap in the numbering. String, Int32, Double or Decimal, DateTime and Boolean map to
        /// unbound types. Any other type keeps the column default.
        /// </summary>
        public void CreateColumns()
        {
            this.gridView.Columns.Clear();

            tableKeys.Clear();
            for (int i = 0; i < tableInfo.Fields.Count; i++)
            {
                FieldInfo field = tableInfo.Fields[i];
                if (!field.ReadOnly)  // when table structure() returns extra columns for SQL tables
                {
                    // Keys are added in field order, so tableKeys[0] is the first key field in
                    // tableInfo.Fields.
                    if (field.IsSQLKeyIndex)
                    {
                        tableKeys.Add(field.FieldName);
                    }   
                
                    GridColumn gcl = new GridColumn();
                    gcl.Name = field.FieldName;
                    gcl.FieldName = field.FieldName;
                    gcl.Caption = field.FieldName;
                    gcl.Visible = true;
                    gcl.VisibleIndex = i;
                    // Local sorting is off because a header click goes through GridView_MouseDown
                    // to SortForColumn, which asks the accessor for sorted data.
                    gcl.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;

                    if (field.FieldType == "String")
                    {
                        gcl.UnboundType = DevExpress.Data.UnboundColumnType.String;

                    }
                    else if (field.FieldType == "Int32")
                    {
                        gcl.UnboundType = DevExpress.Data.UnboundColumnType.Integer;

                    }
                    else if (field.FieldType == "Double" || field.FieldType == "Decimal")                        
                    {
                        gcl.UnboundType = DevExpress.Data.UnboundColumnType.Decimal;

                    }
                    else if (field.FieldType == "DateTime")
                    {
                        gcl.UnboundType = DevExpress.Data.UnboundColumnType.DateTime;                        

                    }
                    else if (field.FieldType == "Boolean")
                    {
                        gcl.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;

                    }

                    this.gridView.Columns.Add(gcl);
                }
            }

            // Both ValidatingEditor handlers end in gridView_ValidatingEditor, so the type
            // conversion runs twice on each edit, the second time on the already converted value.
            gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView_ValidatingEditor);
            gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);

            gridView.MouseDown += new MouseEventHandler(GridView_MouseDown);

            gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.GridView_ValidatingTableEditor);
            // Row-level key uniqueness check. NoAction on InvalidRowException again leaves the
            // column errors as the only message.
            gridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.GridView_ValidateTableRow);
            gridView.InvalidRowException += new InvalidRowExceptionEventHandler(this.GridView_InvalidRowException);
            gridView.KeyDown += new KeyEventHandler(GridViewTable_KeyDown);
        }

        /// <summary>
        /// The hit test uses the current cursor position converted to grid coordinates, not
        /// e.Location. Only a click on a column header starts a sort.
        /// </summary>
        private void GridView_MouseDown(object sender, MouseEventArgs e)
        {
            GridView view = sender as GridView;

            Point pt = view.GridControl.PointToClient(Control.MousePosition);
            GridHitInfo info = view.CalcHitInfo(pt);
            if (info.HitTest == GridHitTest.Column)
            {
                GridColumn col = info.Column;
                SortForColumn(col.FieldName);
            }            
        }

        /// <summary>
        /// Asks before discarding edits, with No as the default. It then asks the current accessor
        /// for a query that holds only SortBy on this column, and binds the result. On failure it
        /// logs the error, reloads through RefreshTable and shows the full exception text.
        /// </summary>
        private void SortForColumn(string columnName)  // For SQL tables only because SortBase does not have property for it
        {
            DocumentQuery query;
            if (changed)
            {
                DialogResult dr = MessageBox.Show(this, M.TR.Translate("BLIyEA-1867", "The changes will be lost. Sort?"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No) return;
            }
            
            query = new DocumentQuery();
            // Clicking the "Name" header, for example, gives a query whose SortBy list holds just
            // "Name".
            query.SortBy.Add(columnName);
            
            try
            {
                TableAccessor newTa = ta.SelectByQuery(query);
                setTA(newTa);
                // The grid now shows freshly selected data, and the user has agreed to lose
                // earlier edits, so the form is marked clean.
                SetUnchanged();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write("SortForColumn", ex);
                // changed is still set at this point when the user answered Yes, so RefreshTable
                // may ask its own confirmation as well.
                RefreshTable();
                string message = ex.ToString();
                MessageBox.Show(message, M.TR.Translate("BLIyGg-1868", "Sorting error!!!"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            GridView view = sender as GridView;

            // Every DateTime cell value is drawn with the "G" pattern of the current culture,
            // whichever column it is in.
            object value = e.CellValue;
            if (value is DateTime)
            {
                DateTime val = (DateTime)value;
                e.DisplayText = val.ToString("G");
            }             
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' literal in the where text,
        /// e.g. O'Neil becomes O''Neil. Null is passed through as null.
        /// </summary>
        private static string EscapeQueryValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns whether barcode may be used for curCell. The checks run in order: same value in
        /// the editor; unchanged against OldBarcode for a stored cell in row validation; freed by a
        /// deleted cell; clash among modified cells; any stored cell with that barcode. fromEditor
        /// is true for editor validation and false for row validation.
        /// </summary>
        private bool CheckBarcode(Cell curCell, string barcode, bool fromEditor = false)
        {
            // Re-submitting the value the cell already holds, for example by clicking the cell
            // twice, is accepted without a store query.
            if (fromEditor && curCell.Barcode == barcode) return true;  // for data row clicked twice

            string oldBarcode = "";  // for check changed cell

            if (!_cells.IsAddedCell(curCell))
            {                
                // For a cell that was not added in this session, the stored barcode is read from
                // its OldBarcode field. A null there is treated as nothing to compare, and the
                // value is accepted.
                oldBarcode = curCell.GetStringField("OldBarcode");
                if (!fromEditor)
                {
                    if (oldBarcode == null || barcode == oldBarcode) return true;
                }
            }

            // A barcode that belongs to a cell pending deletion is accepted before the store is
            // queried.
            if (_cells.IsDeletedBarcode(barcode)) return true;
            if (!_cells.CheckBarcodeInModified(curCell, barcode)) return false;            

            string where = string.Format("Barcode ='{0}'", EscapeQueryValue(barcode));
            // The loop returns false on the first match, so any stored cell with this barcode
            // rejects it. For example, changing a cell from B1 to B2 fails if another stored cell
            // has B2.
            var cells  = _cells.SeleсtCells(where);
            foreach (var opCell in cells)
            {                
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same order of checks as CheckBarcode. The difference is that a stored match is allowed
        /// for a cell not added in this session when the found cell's barcode equals the edited
        /// cell's original barcode, which means the match is the cell itself.
        /// </summary>
        private bool CheckId(Cell curCell, string id, bool fromEditor = false)
        {
            if (fromEditor && curCell.Id == id) return true; // for data row clicked twice

            bool adding = true;  // to check adding or changing modified row
            string oldId = "";
            if (!_cells.IsAddedCell(curCell))
            {                
                oldId = curCell.GetStringField("OldId");
                if (!fromEditor)
                {
                    if (oldId == null || oldId == id) return true;
                }
                // adding stays true only for cells added in this session. For those, any stored
                // match with the ID rejects it.
                adding = false;
            }            

            if (_cells.IsDeletedId(id)) return true;
            if (!_cells.CheckIdInModified(curCell, id)) return false;

            string oldBarcode = curCell.GetStringField("OldBarcode");
            // Falls back to the current Barcode when the cell has no OldBarcode, so the self-match
            // test still has a value to compare.
            if (oldBarcode == null) oldBarcode = curCell.Barcode;

            string where = string.Format("Id ='{0}'", EscapeQueryValue(id));
            var cells = _cells.SeleсtCells(where);            
            foreach (var opCell in cells)
            {
                // Example: a stored cell with original barcode B1 changes its Id to X. If the
                // store returns only a cell with barcode B1, the loop ends and true is returned.
                // If it returns a cell with B7, false is returned.
                if (adding) return false; 
                if (opCell.Barcode != oldBarcode)   // changing one cell to another                  
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Compares with Object.Equals, so a boxed 5 equals 5, but an Int32 5 and a Decimal 5 count
        /// as different. It returns true at the first differing key, and false for an empty
        /// dictionary.
        /// </summary>
        private bool IsChangedRowKeys(Dictionary<string, object> keyValues, Row row)
        {
            foreach (var opKV in keyValues)
            {                
                string key = opKV.Key;
                
                object val = opKV.Value;                
                
                object value = row.GetField(key);
                string valueString = value as String;
                                
                if (!Object.Equals(val, value)) return true;                
            }

            return false;
        }

        /// <summary>
        /// ta.CheckUniqueRow decides uniqueness. On failure the row is invalid: the row text names
        /// the key when there is one, every key column gets an error, and the editor opens on the
        /// first key so the user can correct it. On success only the key columns have their errors
        /// cleared.
        /// </summary>
        private void CheckUniqRow(Dictionary<string, object> keyValues, Row row, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e, DevExpress.XtraGrid.Views.Grid.GridView view)
        {
            if (!ta.CheckUniqueRow(row, keyValues))
            {
                e.Valid = false;                                             
                // row error text for save
                if (keyValues.Count == 1)
                {
                    string keyName = keyValues.Keys.First();
                    e.ErrorText = string.Format(M.TR.Translate("BLIyIA-1869", "The {0} key value is not unique!!"), keyName);
                }
                else
                {
                    e.ErrorText = M.TR.Translate("BLIyIQ-1870", "The set of key values is not unique!!");
                }
                // cell errors for user
                foreach (var opKV in keyValues)
                {
                    string key = opKV.Key;
                    GridColumn col = view.Columns[key];                    
                    view.SetColumnError(col, string.Format(M.TR.Translate("BLIyIg-1871", "The '{0}' field is not unique!"), key));
                }

                string  nameCol = keyValues.Keys.First();
                gridView.FocusedColumn = gridView.Columns[nameCol];
                gridView.ShowEditor();
            }
            else
            {
                foreach (var opKV in keyValues)
                {
                    string key = opKV.Key;
                    GridColumn col = view.Columns[key];                    
                    view.SetColumnError(col, "");
                }
            }
        }

        /// <summary>
        /// Key values are read from the grid cells of the row being validated rather than from the
        /// Row object. A table without key fields skips the uniqueness check.
        /// </summary>
        private void GridView_ValidateTableRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            GridView view = sender as GridView;

            Row row = view.GetRow(e.RowHandle) as Row;
            if (row == null) return;
            
            Dictionary<string, object> keyValues = new Dictionary<string, object>();            
            foreach (var opName in tableKeys)
            {
                GridColumn col = view.Columns[opName];
                object value = view.GetRowCellValue(e.RowHandle, col);
                string valueString = value as String;                
                
                keyValues[opName] = value;
            }

            if (keyValues.Count > 0)
                CheckUniqRow(keyValues, row, e, view);
        }

        /// <summary>
        /// Cells-mode row check, in order: barcode filled, barcode unique, ID unique. The first
        /// failure sets an error on that column and returns, so one pass adds at most one column
        /// error. Passing clears all column errors.
        /// </summary>
        private void GridView_ValidateRow(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
        {
            GridView view = sender as GridView;

            GridColumn gcl = view.Columns["Barcode"];
            GridColumn gclId = view.Columns["Id"];

            Cell curCell = view.GetRow(e.RowHandle) as Cell;
            if (curCell == null) return;

            // Direct string casts rely on both columns being String unbound columns from
            // CreateCellsColumns.
            string barcode = (string)view.GetRowCellValue(e.RowHandle, gcl);
            string idCell = (string)view.GetRowCellValue(e.RowHandle, gclId);
            
            // row validate conditions
            if (String.IsNullOrEmpty(barcode) || barcode == enterBarcode)
            {
                e.Valid = false;
                view.SetColumnError(gcl, M.TR.Translate("BLIyJg-1872", "The barcode must be filled in"));
                return;
            }
            if (!CheckBarcode(curCell, barcode))
            {
                e.Valid = false;
                view.SetColumnError(gcl, string.Format(M.TR.Translate("BN54-g-2542", "The cell with the {0} barcode already exists."), barcode));               
                return;
            }
            if (!CheckId(curCell, idCell))
            {
                e.Valid = false;
                view.SetColumnError(gclId, string.Format(M.TR.Translate("BN54_A-2543", "The cell with the {0} ID already exists."), idCell)); 
                return;
            }            
            view.ClearColumnErrors();       
            return;
        }

        /// <summary>
        /// Escape is swallowed while editing a key field whose stored value is null or "", and
        /// whenever a column error is shown. Escape therefore cannot back out of a row that still
        /// fails validation.
        /// </summary>
        private void GridViewTable_KeyDown(object sender, KeyEventArgs e)
        {            
            if (e.KeyCode == Keys.Escape)
            {                
                GridView view = sender as GridView;
                if (gridView.ActiveEditor != null && ta != null)
                {
                    Row row = view.GetRow(view.FocusedRowHandle) as Row;
                    string fieldName = view.FocusedColumn.FieldName;
                    if (tableKeys.Contains(fieldName))
                    {
                        // row[fieldName] is the value stored in the row, not the editor text. A
                        // new row from Add starts with "" for string keys, so Escape is blocked
                        // there.
                        var field = row[fieldName];
                        string fieldString = field as string;
                        if (field == null || (fieldString != null && String.IsNullOrEmpty(fieldString)))
                        {
                            e.Handled = true;
                            return;
                        }
                    }                    
                }
                if (view.HasColumnErrors)
                {
                    e.Handled = true;
                    return;
                }                
            }
        }

        /// <summary>
        /// Cells-mode counterpart: Escape is blocked while editing Barcode on a cell whose stored
        /// barcode is empty, and while column errors exist.
        /// </summary>
        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                GridView view = sender as GridView;
                if (gridView.ActiveEditor != null && _cells != null)
                {
                    Cell curCell = view.GetRow(view.FocusedRowHandle) as Cell;
                    if (curCell == null) return;
                    string fieldName = view.FocusedColumn.FieldName;
                    if (fieldName == "Barcode" && String.IsNullOrEmpty(curCell.Barcode))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                if (view.HasColumnErrors)
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Checks the value being typed, with fromEditor true, before it reaches the cell. Barcode
        /// must be non-empty, differ from the prompt text and be unique. Id is only checked for
        /// uniqueness, so an empty Id passes here.
        /// </summary>
        private void GridView_ValidatingCellEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null) return;
            if (view.FocusedColumn == null) return;
            Cell curCell = view.GetRow(view.FocusedRowHandle) as Cell;
            if (curCell == null) return;
            string fieldName = view.FocusedColumn.FieldName;

            // cell validate conditions
            if (fieldName == "Barcode")
            {
                string barcode = e.Value as String;
                if (String.IsNullOrEmpty(barcode) || barcode == enterBarcode)
                {
                    e.Valid = false;
                    e.ErrorText = M.TR.Translate("BN55og-2547", "The barcode must be filled in");
                    return;
                }
                if (!CheckBarcode(curCell, barcode, true))
                {         
                    e.Valid = false;
                    e.ErrorText = string.Format(M.TR.Translate("BN55pA-2548", "The cell with the {0} barcode already exists."), barcode);      
                }
            }
            else if (fieldName == "Id")
            {
                string id = e.Value as String;
                if (!CheckId(curCell, id, true))
                {
                    e.Valid = false;
                    e.ErrorText = string.Format("Ячейка с идентификатором {0} уже существует.", id);
                }
            }
        }

        /// <summary>
        /// Table-mode editor check. Key columns have no extra test here, so every value goes on to
        /// type conversion in gridView_ValidatingEditor.
        /// </summary>
        private void GridView_ValidatingTableEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null) return;
            if (view.FocusedColumn == null) return;
            Row row = view.GetRow(view.FocusedRowHandle) as Row;
            if (row == null) return;
            string fieldName = view.FocusedColumn.FieldName;
            
            // cell validate conditions
            if (tableKeys.Contains(fieldName))
            {
                string keyValue = e.Value as String;                
            }            
            gridView_ValidatingEditor(sender, e);
        }   

        /// <summary>
        /// NoAction stops the grid from showing its own message box or dialog for an invalid row.
        /// </summary>
        private void GridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.XtraEditors.Controls.ExceptionMode.NoAction;
        }

        /// <summary>
        /// Converts the editor value to the field's declared type through Convertion, so the row
        /// stores typed values. DateTime text is parsed with the current culture unless it is
        /// already a DateTime or null. String and other types pass unchanged. If any conversion
        /// throws, the edit is invalid and the message quotes the raw value and the type name.
        /// </summary>
        private void gridView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null) return;
            if (view.FocusedColumn == null) return;
            FieldInfo fi = tableInfo.Fields.FindByFieldName(view.FocusedColumn.FieldName);
            if (fi == null) return;
            try
            {
                if (fi.FieldType == "Boolean")
                {
                    e.Value = Convertion.ToBoolean(e.Value);
                }
                else if (fi.FieldType == "Int32")
                {
                    e.Value = Convertion.ToInt32(e.Value);
                }
                else if (fi.FieldType == "Double")
                {
                    e.Value = Convertion.ToDouble(e.Value);
                }
                else if (fi.FieldType == "Decimal")
                {
                    e.Value = Convertion.ToDecimal(e.Value);
                }
                else if (fi.FieldType == "DateTime")
                {
                    if (!(e.Value is DateTime) && e.Value != null)
                    {
                        // Text that the current culture cannot parse as a date makes
                        // DateTime.Parse throw, and the catch below turns that into an invalid
                        // edit.
                        e.Value = DateTime.Parse(e.Value.ToString(), System.Globalization.CultureInfo.CurrentCulture);
                    }
                }
            }
            catch
            {
                e.Valid = false;
                e.ErrorText = string.Format(M.TR.Translate("BLIYAw-1811","'{0}' is not a valid value for '{1}'"), e.Value, fi.FieldType);
            }
        }
        #endregion Private Methods

        #region Service

        /// <summary>
        /// Rebuilds the title from tableInfo.Name and appends " *" when changed. In cells mode this
        /// replaces the caption that the constructor set.
        /// </summary>
        public void UpdateText()
        {
            this.Text = this.tableInfo.Name;
            if (this.changed)
                this.Text += " *";
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Forms Designer generated code

        /// <summary>
        /// Lays out the toolbar (Save, Update, Add, Delete a line, Clear the table), the search
        /// panel docked at the top, and the grid filling the rest. It also wires the toolbar, the
        /// search panel and CellValueChanged to their handlers. The placeholder date column is
        /// replaced by the constructors.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TableForm));
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.removeAllButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.gridView = new Alnotor.Warehouse.Design.TableGridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.searchPanel1 = new Alnotor.Warehouse.Design.SearchPanel();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addButtonItem,
            this.removeButtonItem,
            this.removeAllButtonItem,
            this.saveButtonItem,
            this.refreshButtonItem});
            this.barManager1.MaxItemId = 4;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 1";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.saveButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.refreshButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeAllButtonItem)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.Text = "Custom 1";
            // 
            // saveButtonItem
            // 
            this.saveButtonItem.Caption = M.TR.Translate("BLIKaw-1399","Save");
            this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
            this.saveButtonItem.Hint = M.TR.Translate("BLIKaw-1399", "Save");
            this.saveButtonItem.Id = 2;
            this.saveButtonItem.Name = "saveButtonItem";
            this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveButtonItem_ItemClick);
            // 
            // refreshButtonItem
            // 
            this.refreshButtonItem.Caption = M.TR.Translate("BLIKaA-1384","Update");
            this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
            this.refreshButtonItem.Hint = M.TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Id = 3;
            this.refreshButtonItem.Name = "refreshButtonItem";
            this.refreshButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshButtonItem_ItemClick);
            // 
            // addButtonItem
            // 
            this.addButtonItem.Caption = M.TR.Translate("BLIKZg-1367","Add");
            this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
            this.addButtonItem.Hint = M.TR.Translate("BLIKZg-1367", "Add");
            this.addButtonItem.Id = 0;
            this.addButtonItem.Name = "addButtonItem";
            this.addButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButtonItem_ItemClick);
            // 
            // removeButtonItem
            // 
            this.removeButtonItem.Caption = M.TR.Translate("BLIKcg-1448","Delete a line");
            this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
            this.removeButtonItem.Hint = M.TR.Translate("BLIKcg-1448", "Delete a line");
            this.removeButtonItem.Id = 1;
            this.removeButtonItem.Name = "removeButtonItem";
            this.removeButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.removeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButtonItem_ItemClick);
            // 
            // removeAllButtonItem
            // 
            this.removeAllButtonItem.Caption = M.TR.Translate("BLIKaw-1398","Clear the table");
            this.removeAllButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
            this.removeAllButtonItem.Hint = M.TR.Translate("BLIKaw-1397","Delete all lines");
            this.removeAllButtonItem.Id = 2;
            this.removeAllButtonItem.Name = "removeAllButtonItem";
            this.removeAllButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.removeAllButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeAllButtonItem_ItemClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.searchPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(751, 24);
            this.panel1.TabIndex = 5;
            // 
            // searchPanel1
            // 
            this.searchPanel1.BackColor = System.Drawing.SystemColors.HighlightText;
            this.searchPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchPanel1.Location = new System.Drawing.Point(0, 0);
            this.searchPanel1.Name = "searchPanel1";
            this.searchPanel1.Size = new System.Drawing.Size(751, 24);
            this.searchPanel1.TabIndex = 0;
            this.searchPanel1.OnSearch += new System.EventHandler(this.SearchPanel1_OnSearch);
            this.searchPanel1.ClearFilter += new System.Action(this.SearchPanel1_ClearFilter);
            this.searchPanel1.SearchInGrid = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gridControl);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 49);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(751, 174);
            this.panel2.TabIndex = 6;
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.EmbeddedNavigator.Name = "";
            this.gridControl.Location = new System.Drawing.Point(0, 24);
            this.gridControl.Margin = new System.Windows.Forms.Padding(0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemDateEdit1});
            this.gridControl.Size = new System.Drawing.Size(751, 174);
            this.gridControl.TabIndex = 4;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            this.gridControl.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.First.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Last.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Next.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Prev.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            this.gridControl.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.gridControl.EmbeddedNavigator.Name = "";
            this.gridControl.UseEmbeddedNavigator = true;
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsView.ShowFilterPanel = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.Ta = null;
            this.gridView.Table = null;
            this.gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView_CellValueChanged);
            // 
            // gridColumn1
            // 
            this.gridColumn1.Caption = "gridColumn1";
            this.gridColumn1.ColumnEdit = this.repositoryItemDateEdit1;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AutoHeight = false;
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "dd.MM.yyyy HH:mm";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.EditFormat.FormatString = "dd.MM.yyyy HH:mm";
            this.repositoryItemDateEdit1.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemDateEdit1.Mask.EditMask = "dd.MM.yyyy HH:mm";
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            // 
            // TableForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(576, 286);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TableForm";
            this.Text = M.TR.Translate("BLIKcg-1444", "Table");
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Data is loaded only when the form is shown, after the constructor has built the columns.
        /// RefreshTable also resets the dirty state.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            this.RefreshTable();
        }

        /// <summary>
        /// When closing without a set DialogResult, the user is asked about unsaved changes. Yes
        /// turns into OK, which triggers the save below. Cancel keeps the form open. A failed Save
        /// cancels the close.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (this.DialogResult == DialogResult.None)
            {
                if (this.changed)
                {
                    DialogResult dr = MessageBox.Show(this, M.TR.Translate("BLIYXw-1834","Save changes?"), this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dr == DialogResult.Yes)
                        this.DialogResult = DialogResult.OK;
                    else if (dr == DialogResult.No)
                        this.DialogResult = DialogResult.Cancel;
                    else if (dr == DialogResult.Cancel)
                        e.Cancel = true;
                }
            }

            // This also runs when the caller set DialogResult to OK before closing, so a close
            // with OK still commits pending edits.
            if (this.DialogResult == DialogResult.OK && this.changed)
            {
                if (!Save())
                    e.Cancel = true;
            }

            base.OnClosing(e);
        }       

        /// <summary>
        /// Lets the host check for unsaved edits without going through OnClosing.
        /// </summary>
        public bool Changed
        {
            get { return this.changed; }
        }

        /// <summary>
        /// TrimEnd removes every trailing '*' and ' ', so "Orders *" becomes "Orders". A title that
        /// ends in spaces or asterisks loses those too.
        /// </summary>
        private void SetUnchanged()
        {
            this.changed = false;
            this.Text = this.Text.TrimEnd(new char[] { '*', ' ' });
            saveButtonItem.Enabled = false;
        }

        /// <summary>
        /// The guard makes repeated calls no-ops, so the " *" suffix is added only once.
        /// </summary>
        private void SetChanged()
        {
            if (!this.changed)
            {
                this.changed = true;
                this.Text += " *";
                saveButtonItem.Enabled = true;
            }
        }

        /// <summary>
        /// Moves focus off the current row handle before a data source swap, so an index from the
        /// old data is not applied to new data that may have fewer rows.
        /// </summary>
        private void ResetFocus()
        {
            GridView node = this.gridControl.FocusedView as GridView;
            if (node != null)
                node.FocusedRowHandle = -1;
        }

        /// <summary>
        /// SQL tables are stored as Tables/Alnotor.Warehouse.Table_&lt;name&gt;.sqlite and others
        /// as Tables/&lt;name&gt;.xml, under the current data storage folder.
        /// </summary>
        private String GetTableFileName(DocumentTableInfo tableInfo)
        {
            if (tableInfo.IsSQLTable)
            {
                return Path.Combine(Settings.CurrentSettings.CurrentDataStorage, Path.Combine("Tables", "Alnotor.Warehouse.Table_" + tableInfo.Name + ".sqlite"));
            }
            else
            {
                return Path.Combine(Settings.CurrentSettings.CurrentDataStorage, Path.Combine("Tables", tableInfo.Name + ".xml"));
            }
        }

        /// <summary>
        /// Copies cells until i reaches 10. Since i is tested after each add, at most eleven cells
        /// end up in the result: the break happens right after the eleventh is added.
        /// </summary>
        private Object TestGetCells()
        {
            int i = 0;
            CellCollection cells = new CellCollection();
            foreach (Cell ci in _cells)
            {
                cells.Add(ci);
                if (i == 10) break;
                i++;
            }
            return cells;
        }

        /// <summary>
        /// Shows the change type for every ListChanged event raised by the BindingList that
        /// RefreshCells builds.
        /// </summary>
        private void Cells_ListChanged(object sender, ListChangedEventArgs e)
        {
            MessageBox.Show(e.ListChangedType.ToString());
        }

        /// <summary>
        /// Reloads the grid from one of three sources: cells re-queried from the store, the
        /// connector's table accessor, or the table file. It asks first when there are unsaved
        /// edits and clears the search panel. The grid is emptied inside BeginUpdate before binding
        /// the new source. If loading fails, the error is logged and shown, the grid keeps the
        /// empty list, and changed is left as it was.
        /// </summary>
        public void RefreshTable()
        {
            // reset curent field every time, because on different group (type of commection) curent ind may by out of range
            ResetFocus();
            if (this.changed)
            {
                DialogResult dr = MessageBox.Show(this, M.TR.Translate("BLIY6g-1847","The changes will be lost. Update?"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No) return;
            }
            this.searchPanel1.Clear();

            Cursor = Cursors.WaitCursor;            
            ta = null;
            try
            {
                this.gridControl.BeginUpdate();
                this.gridView.Ta = null;
                // Binding an empty list first detaches the old source before anything new is
                // attached.
                this.gridControl.DataSource = new List<object>();

                if (_cells != null)
                {
                    if (host.Connector != null)
                    {
                        // With a connector, an empty where reloads the cells from the store.
                        // Without one, the existing _cells are shown again.
                        _cells = _cells.SeleсtCells(""); // get cells
                    }
                    RefreshCells();
                }
                else if ((host.Connector != null))         //window with real data
                {
                    ta = host.Connector.GetTableAccessor(tableInfo.Name);
                    this.gridView.Ta = ta;
                    this.gridControl.DataSource = ta;
                }
                else
                {
                    // Without a connector the table is read from the file chosen by
                    // GetTableFileName, using DataUtil.Serializer.
                    ta = TableAccessor.CreateTableAccessorForFile(tableInfo, GetTableFileName(tableInfo), DataUtil.Serializer);
                    this.gridView.Ta = ta;
                    this.gridControl.DataSource = ta;
                }

                // Only reached when loading succeeded, so a failed load does not clear the dirty
                // flag.
                SetUnchanged();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                Cursor = Cursors.Default;
                MessageBox.Show(this, string.Format(M.TR.Translate("BLIV_A-1757","Error: {0}"), ex.Message), M.TR.Translate("BLIY8A-1848","Tables"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            finally
            {
                Cursor = Cursors.Default;
                this.gridControl.EndUpdate();
            }
            //если ни то, ни то не определено, значит зашли на окно для виртуальной таблицы
            //заполняем пустую таблицу
            if (_cells == null && table == null)
            {
                // Runs only on the first refresh in table mode. After that, table is non-null and
                // keeps its instance.
                table = new DocumentTable();
                table.Name = tableInfo.Name;
            }            
            this.gridControl.Update();
            // The search panel is pointed at the view again after each reload, so its column
            // choices match the current columns.
            searchPanel1.SetGridView(this.gridView);
        }

        /// <summary>
        /// Commits any pending cell or row edit and reports whether it went through. ErrorText is
        /// cleared first so an old message does not block the check. Returns false when the editor
        /// fails validation, still has error text, or the row update is rejected.
        /// </summary>
        private bool CheckEditCell()
        {
            if (gridView.ActiveEditor != null)
            {
                var curCell = gridView.ActiveEditor;
                curCell.ErrorText = "";
                // if validateEditor false - editor destaroed
                if (!gridView.ValidateEditor()) return false;
                if (!string.IsNullOrEmpty(curCell.ErrorText)) return false;
                gridView.CloseEditor();
                // UpdateCurrentRow runs the ValidateRow handlers, so false here means a barcode,
                // ID or key check failed.
                return gridView.UpdateCurrentRow();
            }
            else if (gridView.FocusedRowModified) // FocusedRowModified set only after EditValueChanged (not FocusedRowModified and not CellValueChanged)
            {
                // A row that was modified but has no open editor still goes through row validation
                // before it is committed.
                return gridView.UpdateCurrentRow();
            }

            return true;
        }

        /// <summary>
        /// Chooses "Cells" or "Tables" as the caption from the mode and inserts it into the error
        /// text.
        /// </summary>
        private void ShowErrorEdit()
        {
            string  caption = M.TR.Translate("BN55Wg-2544","Tables");
            if (_cells != null)
                caption = M.TR.Translate("BN55Ww-2545","Cells");
            MessageBox.Show(string.Format( M.TR.Translate("BLIyZQ-1875","Error in {0}entry"), caption), caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }       

        /// <summary>
        /// Commits the open edit first, then commits through the cells accessor or through ta. In
        /// table mode the same accessor is then bound again so the grid shows the committed
        /// contents. An exception is logged and shown, returns false, and leaves changed set.
        /// OnClosing uses that false to cancel the close.
        /// </summary>
        public bool Save()
        {
            if (!CheckEditCell()) return false;
            Cursor = Cursors.WaitCursor;            
            try
            {
                if (_cells != null)
                {
                    _cells.CommitChanges();
                }
                else
                {
                    ta.CommitChanges();

                    //HACK:  сейчас после сохранения таблица вся очищается,
                    //НО при этом остается окно RepositoryItemDateEdit, поэтому
                    // надо перечитать таблицу после сохранения
                    gridControl.BeginUpdate();
                    try
                    {
                        // Detaching through an empty list before binding ta again makes the grid
                        // rebuild from the accessor's contents after the commit.
                        this.gridControl.DataSource = new List<object>();
                        this.gridControl.DataSource = ta;

                    }
                    finally
                    {
                        gridControl.EndUpdate();
                    }
                }
                SetUnchanged();
            }
            catch (Exception ex)
            {
                Alnotor.Log.Write(ex);
                Cursor = Cursors.Default;
                MessageBox.Show(this, string.Format(M.TR.Translate("BLIV_A-1757","Error: {0}"), ex.Message), M.TR.Translate("BLIY8A-1848","Tables"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return false;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
            return true;
        }

        /// <summary>
        /// Empties the cells accessor and commits at once through Save. It returns false without
        /// refreshing the view when the save fails. In table mode it does nothing and returns true.
        /// </summary>
        public bool ClearCells()
        {
            if (_cells != null)
            {
                _cells.Clear();
                if (!Save())
                    return false;                
                gridView.RefreshData();
            }
            return true;
        }

        /// <summary>
        /// Commits the current edit, appends a blank item, moves to the last row and marks the form
        /// changed. It then opens an editor on Barcode (cells) or on the first key column (table)
        /// and shows the prompt text there.
        /// </summary>
        private void addButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // selected item for edit will be seved after controls lost focus but it will be added not in grid collection. So save edit operation 
            if (!CheckEditCell()) return; // if the validation fails the function should not add the empty row with new values
            
            gridView.BeginUpdate();
            if (_cells != null)
            {
                Cell newCell = new Cell();
                // A new cell starts with an empty barcode, which the Escape handler and the
                // barcode validators treat as not yet filled.
                newCell.Barcode = string.Empty; // for pass validation
                _cells.Add(newCell);
            }
            else
            {
                Row newRow = new Row();
                // Defaults by type: "" for String, false for Boolean, 0 for Int32, 0.0 for Double,
                // DateTime.MinValue for DateTime, and null for every other type, Decimal included.
                foreach (FieldInfo fi in tableInfo.Fields)
                {
                    object value;
                    if (fi.FieldType == "String")
                    {
                        value = "";
                    }
                    else if (fi.FieldType == "Boolean")
                    {
                        value = false;
                    }
                    else if (fi.FieldType == "Int32")
                    {
                        value = 0;
                    }
                    else if (fi.FieldType == "Double")
                    {
                        value = 0.0;
                    }
                    else if (fi.FieldType == "DateTime")
                    {
                        value = DateTime.MinValue;
                    }
                    else
                    {
                        value = null;
                    }

                    newRow.Fields.Add(fi.FieldName, value);
                }
                ta.Add(newRow);
            }
            gridView.EndDataUpdate();
            gridView.RefreshData();
            gridView.MoveLast();
            SetChanged();

            bool addEditor = false;
            if (_cells != null)
            {
                // it's not bind to cell/cells accessor and doesn't save added row
                // so the the save function uses first added row for addEditor
                // to cells reflect focus grid to first column name value and show editor
                DataRow dataRow = gridView.GetDataRow(gridView.FocusedRowHandle);
                // Columns[1] is Barcode because of the column order fixed in CreateCellsColumns.
                gridView.FocusedColumn = gridView.Columns[1];
                gridView.ShowEditor();
                addEditor = true;
            }
            else if (tableKeys.Count > 0)
            {
                // popup calendar and column edit
                DataRow dr = gridView.GetDataRow(gridView.FocusedRowHandle);
                // A table without key fields gets no editor opened, and addEditor stays false.
                gridView.FocusedColumn = gridView.Columns[tableKeys[0]];
                gridView.ShowEditor();
                addEditor = true;
            }

            if (addEditor)
            {
                // The editor text is set to null and marked modified, so the editor is validated
                // when it closes even if nothing was typed. In cells mode a blank barcode then
                // fails the required check, and the NullText prompt shows while it is empty.
                var edit = gridView.ActiveEditor as TextEdit;
                edit.Text = null;  // for barcode by datetime default
                edit.IsModified = true;
                edit.Properties.NullText = enterBarcode;
            }
        }

        /// <summary>
        /// Removes the focused item from the collection it belongs to: a Row from ta, a Cell from
        /// _cells. If neither matches, nothing is removed, but the form is still marked changed.
        /// </summary>
        private void removeButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            gridView.BeginUpdate();
            try
            {
                object item = gridView.GetRow(gridView.FocusedRowHandle);

                Row itemAsRow = item as Row;
                if (itemAsRow != null)
                {
                    ta.Remove(itemAsRow);
                }
                else
                {
                    Cell itemAsCell = item as Cell;
                    if (itemAsCell != null)
                    {
                        _cells.Remove(itemAsCell);
                    }
                }
            }
            finally
            {
                gridView.EndDataUpdate();
            }
         
            gridView.RefreshData();
            SetChanged();
        }

        /// <summary>
        /// Table mode asks with No as the default, clears ta, and reloads. Cells mode asks with Yes
        /// as the default and clears and commits through ClearCells. Any answer other than Yes,
        /// including Cancel, leaves the data untouched.
        /// </summary>
        private void removeAllButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (ta != null)
            {
                string warn = string.Format(M.TR.Translate("BLIydQ-1879","The '{0}' table will be cleared on the server!\r\nAre you sure?"), ta.Name);
                DialogResult dr = MessageBox.Show(this, warn, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr != DialogResult.Yes) return;

                ta.Clear();
                // Marking the form clean before RefreshTable stops it from asking again whether to
                // discard changes.
                SetUnchanged();
                RefreshTable();
                gridView.RefreshData();
            }
            else if (_cells != null)
            {
                string warn = M.TR.Translate("BLIycw-1877","The cell table will be cleared!!\r\nAre you sure?");
                DialogResult dr = MessageBox.Show(this, warn, this.Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (dr != DialogResult.Yes) return;                

                if (!ClearCells())
                {
                    // The save failed, so the cleared collection is still uncommitted. It is
                    // flagged as changed so a later Save or close picks it up.
                    SetChanged();
                    return;
                }

                SetUnchanged();
                RefreshTable();

                gridView.RefreshData();
            }
        }

        private void saveButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Save();
        }

        private void refreshButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RefreshTable();
        }

        /// <summary>
        /// Fires after a value is committed to a cell, and every such edit sets the dirty flag.
        /// </summary>
        private void gridView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            SetChanged();
        }

        /// <summary>
        /// Deserializes objStr and wraps the resulting list in a ListDataPageRetriever. An empty
        /// string, or a result that is not an IList, gives an empty RowCollection instead.
        /// </summary>
        private IDataPageRetriever GetTableAccessor(string objStr)
        {
            if (objStr == "") return new ListDataPageRetriever(new RowCollection());            
            IList list = DataUtil.LoadObjectFromString(objStr) as IList;
            if (list == null) return new ListDataPageRetriever(new RowCollection());            
            return new ListDataPageRetriever((IList)list);
        }

        /// <summary>
        /// Swaps the table accessor. The grid is detached through an empty list, then ta and
        /// gridView.Ta are set together before binding, so the form and the view share one
        /// accessor.
        /// </summary>
        private void setTA(TableAccessor temp)
        {
            ResetFocus();
            this.gridControl.BeginUpdate();
            this.gridControl.DataSource = new List<object>();

            // important
            ta = temp;
            gridView.Ta = temp;
            this.gridControl.DataSource = temp;
            this.gridControl.EndUpdate();            
        }

        /// <summary>
        /// A new BindingList is built over _cells on each call. BindingList wraps the list it is
        /// given, so grid edits go straight into _cells. gridView.Ca is set to the same accessor.
        /// </summary>
        private void RefreshCells()
        {
            ResetFocus();
            this.gridControl.BeginUpdate();
            this.gridControl.DataSource = new List<object>();
            gridView.Ca = _cells;
            BindingList<Cell> cells = new BindingList<Cell>(_cells);
            cells.ListChanged += new ListChangedEventHandler(Cells_ListChanged);
            this.gridControl.DataSource = cells;
            this.gridControl.EndUpdate();
        }

        /// <summary>
        /// An empty value restores the base set selected by persistWhere. Otherwise every grid
        /// column gets a LIKE '%value%' test, joined with OR, wrapped in parentheses and put after
        /// persistWhere. The loop overwrites fieldName, so the column chosen in the panel does not
        /// narrow the search.
        /// </summary>
        private void SelectionCells(string fieldName, string value)
        {
            try
            {
                gridControl.BeginUpdate();
                if (string.IsNullOrEmpty(value))
                {
                    // The grid is rebound to the unfiltered cells before returning.
                    _cells = _cells.SeleсtCells(persistWhere);
                    RefreshCells();
                    searchPanel1.SetIsFiltered(); 
                    return;
                }

                string or = " OR ";
                StringBuilder ors = new StringBuilder();
                string where = "";

                foreach (GridColumn column in gridView.Columns)
                {
                    fieldName = column.FieldName;
                    // LIKE '%value%'
                    ors.Append(string.Format("{0} Like '%{1}%'", fieldName, EscapeQueryValue(value)) + or);
                }

                // Example with value A1 and the four cell columns: (Name Like '%A1%' OR Barcode
                // Like '%A1%' OR Description Like '%A1%' OR Id Like '%A1%'). The final " OR ",
                // four characters long, is cut off.
                if (ors.Length > 0)
                {
                    where = "(" + ors.ToString(0, ors.Length - or.Length) + ")"; // обхват в скобки и обрезка последнего OR
                }   

                // With a persistWhere of W, the final text is "W And (...)", so a search only
                // narrows the base set.
                if (!string.IsNullOrEmpty(persistWhere))
                {
                    where = persistWhere + " And " + where;
                }

                _cells = _cells.SeleсtCells(where);
                RefreshCells();
                searchPanel1.SetIsFiltered(); 
            }
            finally
            {
                gridControl.EndUpdate();
            }            
        }

        private TableAccessor SearchInAllFields(string vak)
        {
            StringBuilder whereBuilder = new StringBuilder();
            int index = 0;

            DocumentQuery query = new DocumentQuery();            
            string op = " || ";

            bool IsSQLTable = TableInfo.IsSQLTable;
            if (!IsSQLTable) // SQL can't convert 
                vak = vak.ToUpper();
            
            foreach (FieldInfo fi in this.tableInfo.Fields)
            {
                if (fi.FieldType != "String" || !String.IsNullOrEmpty(fi.ValueTemplate)) continue;
                string item = fi.FieldName;
                if (!IsSQLTable)
                    whereBuilder.Append(string.Format("Item.{0}.ToUpper().Contains(@0)" + op, item));
                else
                    whereBuilder.Append(string.Format("Item.{0}.Contains(@0)" + op, item));
            }
            var where = ""; // empty where for run when fields from expression don't exist
            if (whereBuilder.Length > 0)
                where = whereBuilder.ToString(0, whereBuilder.Length - op.Length);
            // The search value goes in as parameter 0 instead of being written into the expression
            // text.
            query.QueryParameters.Add(new DocumentQueryInternalParameter(0, vak));
            query.WhereExpression = where;
            return ta.SelectByQuery(query);
        }

        /// <summary>
        /// Clearing the filter reloads all data through RefreshTable, which includes its
        /// unsaved-changes prompt.
        /// </summary>
        private void SearchPanel1_ClearFilter()  // Use refresh
        {
            RefreshTable();
        }

        /// <summary>
        /// Asks before discarding edits. Cells mode filters through SelectionCells, and an empty
        /// value reloads everything. Table mode with an accessor searches all eligible string
        /// fields through SearchInAllFields, whichever column was chosen, and binds the result with
        /// setTA.
        /// </summary>
        private void SearchPanel1_OnSearch(object sender, EventArgs e)
        {
            if (this.changed)
            {
                DialogResult dr = MessageBox.Show(this, M.TR.Translate("BLIykA-1880","The changes will be lost. Set the selection?"), this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (dr == DialogResult.No) return;
            }

            KeyValuePair<GridColumn,string> vak = searchPanel1.SearchValue;

            if (_cells != null)
            {
                SelectionCells(vak.Key.Name, vak.Value);
                searchPanel1.SetIsFiltered();
                return;
            }

            if (string.IsNullOrEmpty(vak.Value))
            {
                RefreshTable();
                return;
            }

            StorageConnector connector = host.Connector;
            if (ta != null)
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    if (vak.Key != null)
                    {
                        if (string.IsNullOrEmpty(vak.Value))
                        {
                            return;
                        }
                        else
                        {                            
                            DocumentQuery query = new DocumentQuery(); 

                            if (vak.Key != null && !string.IsNullOrEmpty(vak.Value))
                            {
                               
                                try
                                {
                                    string fieldName = vak.Key.FieldName;
                                    string fieldValue = (vak.Value).Trim();
                                    string where = string.Format("Item.{0}.Contains(@0)", fieldName);  // Contains ignore case and use SQL LIKE operation
                                    
                                    if (!TableInfo.IsSQLTable)
                                    {
                                        where = string.Format("Item.{0}.ToUpper().Contains(@0)", fieldName);
                                        fieldValue = fieldValue.ToUpper(); // one branch for spped
                                    }

                                    // A failure here is logged, the data is reloaded, and the full
                                    // exception text is shown.
                                    TableAccessor temp = SearchInAllFields(fieldValue);
                                    searchPanel1.SetIsFiltered();
                                    setTA(temp);
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    Alnotor.Log.Write("SearchPanel1_OnSearch", ex);
                                    RefreshTable();
                                    string message = ex.ToString();
                                    MessageBox.Show(message, M.TR.Translate("BLIyvA-1881","Search error!!!"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else if (vak.Key != null)
            {
                // Without an accessor the value is prepared for a grid column filter. An empty
                // value becomes "NULL", and for Boolean columns the listed spellings of selected
                // and not selected become "True" and "False".
                string value = vak.Value;
                if (value == null || value == String.Empty) value = "NULL";
                if (vak.Key.ColumnType == typeof(bool) || vak.Key.ColumnType == typeof(Boolean))
                {
                    if (value == "1" || value == "true" || value == "выбрано" || value == "Выбрано" || value == "Seleceted")
                    {
                        value = "True";
                    }
                    if (value == "0" || value == "false" || value == "не выбрано" || value == "Не выбрано" || value == "Not selected")
                    {
                        value = "False";
                    }
                }
                vak.Key.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo(string.Format("[{0}] LIKE '%{1}%'", vak.Key.FieldName, value), value);
                vak.Key.FilterInfo = null;
            }
        }
        #endregion
    }
}
