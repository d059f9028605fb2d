/*
 * A grid view that reads and writes rows through one of two accessors: Ta when it is set,
 * otherwise the bound rows as Cell objects tracked by Ca. When a row handle lies within the
 * accessor's count but no row object is found, the view treats the server data as changed.
 * OnDataChanged then shows a message on the grid control's thread, refreshes the accessor and
 * reloads the view. Edits to an existing cell's Barcode or Id first save its earlier value in an
 * extra field, then Ca is told of the change.
 */
using System;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms;
using Alnotor.Warehouse;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace Alnotor.Warehouse.Design
{
    internal class TableGridView : GridView
    {
        /// <summary>
        /// Field names under which a Cell keeps its value from before the first edit.
        /// </summary>
        private static string oldBarodeName = "OldBarcode";
        private static string oldIdName = "OldId";

        private DocumentTable table;
        public TableGridView()
            :base()
        {
            this.OptionsNavigation.AutoFocusNewRow = true;
        }

        public DocumentTable Table
        {
            get
            {
                return this.table;
            }
            set
            {
                this.table = value;
            }
        }

        public TableAccessor Ta { get; set; }
        public CellsAccessor Ca { get; set; }

        /// <summary>
        /// With Ta set, the row count comes from the accessor instead of the bound data.
        /// </summary>
        public override int RowCount
        {
            get
            {
                if (Ta == null)
                    return base.RowCount;
                return Ta.Count;
            }
        }

        private void OnDataChanged()
        {
            // Invoke runs the block synchronously on the grid control's thread; the refresh waits
            // until the message box is closed.
            GridControl.Invoke(new System.Action(() =>
            {
                MessageBox.Show(MultiLang.TR.Translate("BLJSCw-2153", "The data on the server has changed and will be updated."), MultiLang.TR.Translate("BLJSDQ-2154", "Message"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
                // Ca is refreshed when present; Ta only when Ca is null.
                if (Ca != null)
                {
                    
                    Ca.Refresh();
                }
                else
                    Ta.Refresh();
                this.RefreshData();
            }));
        }

        /// <summary>
        /// Null values come back as "", so a missing field shows blank. The data-changed path
        /// returns null instead.
        /// </summary>
        public override object GetRowCellValue(int rowHandle, GridColumn column)
        {
            Object value = null;
            if (Ta == null)
            {
                var row = this.GetRow(rowHandle) as Cell;
                // Example: handle 5 with Ca.Count 10 but no Cell at 5 means the data moved under
                // the view, so it refreshes.
                if(row == null && Ca.Count>rowHandle)
                {
                    this.OnDataChanged();
                    return null;
                }
                // In the Ca path the base grid value wins; the Cell's own field is read only when
                // the base gives null.
                var res = base.GetRowCellValue(rowHandle, column);
                if (res != null)
                    return res;

                value = row == null ? null : row.GetField(column.FieldName);
            }
            else
            {
                value = Ta[rowHandle]?.GetField(column.FieldName);
                var row = Ta[rowHandle];
                if (row == null && Ta.Count > rowHandle)
                {
                    this.OnDataChanged();
                    return null;
                }
            }
            
            if (value == null)
                return "";
            return value;
        }

        /// <summary>
        /// Writes the value through Ta's row indexer or records cell changes in Ca; the base setter
        /// runs in every case afterwards.
        /// </summary>
        protected override void SetRowCellValueCore(int rowHandle, GridColumn column, object _value, bool fromEditor)
        {
            if(Ta!=null)
            {
                var row = Ta[rowHandle];
                if(row!=null)
                {
                    row[column.FieldName] = _value;
                }
                else if (Ta.Count>rowHandle)
                {
                    this.OnDataChanged();
                }
            }
            else
            {
                var row = this.GetRow(rowHandle) as Cell;

                if (row != null && Ca.Count > rowHandle)
                {
                    // Only cells not newly added keep an earlier value, since added cells have
                    // none on the server.
                    if (!Ca.IsAddedCell(row))
                    {
                        if (column.FieldName == "Barcode")
                        {
                            
                            string value = row.GetStringField(oldBarodeName);
                            // Saved only when no old value exists yet. Example: editing A to B to
                            // C leaves OldBarcode as A.
                            if (value == null)
                                row.SetField(oldBarodeName, row.Barcode);
                        }
                        else if (column.FieldName == "Id")
                        {
                            string value = row.GetStringField(oldIdName);
                            if (value == null)
                                row.SetField(oldIdName, row.Id);
                        }
                    }

                    // Ca is notified after any old value is saved, so it sees the OldBarcode/OldId
                    // fields.
                    Ca.CellChaged(row);
                }
                else
                {
                    OnDataChanged();
                }
            }
            
            

            
            base.SetRowCellValueCore(rowHandle, column, _value, fromEditor);
        }
    }
}
