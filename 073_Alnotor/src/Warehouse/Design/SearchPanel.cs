/*
 * Lets a user type a value and filter one column of an attached DevExpress GridView with a LIKE
 * condition. SetGridView binds the panel to a view, follows that view's focused column and fills
 * the column combo with one item per grid column. Pressing Enter calls Find with the combo's
 * selected column, or else the focused column. Find stores SearchValue, raises OnSearch and, when
 * SearchInGrid is true, sets that column's FilterInfo. SetFromDocumentForm switches the panel to a
 * mode where outside handlers are wired to both search buttons and to OnSearch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;

namespace Alnotor.Warehouse.Design
{
    /// <summary>
    ///  Панель для поиска в Gridview
    /// </summary>
    internal class SearchPanel : System.Windows.Forms.UserControl
    {
        private DevExpress.XtraEditors.TextEdit searchTextEdit;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit fieldComboBoxEdit;
        private System.Windows.Forms.Button btClearFilter;
        private System.Windows.Forms.Button btSimpleSearch;
        private System.Windows.Forms.Button btFullSearch;
        private System.ComponentModel.Container components;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        /// <summary>
        /// True only while Find runs, so SetGridView called from an OnSearch handler cannot rebind
        /// the panel in the middle of a search.
        /// </summary>
        private bool isSearchinUpdate;
        /// <summary>
        /// Last focused column of the bound view, or null; used when no combo item is selected.
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn focusedColumn;

        public SearchPanel()
        {
            InitializeComponent();
            // The combo is aligned to the text box's height and row, then hidden. Its selected
            // item is still preferred over the focused column in SetSearchValue and on Enter.
            fieldComboBoxEdit.Height = searchTextEdit.Height;
            fieldComboBoxEdit.Location = new System.Drawing.Point(fieldComboBoxEdit.Location.X, searchTextEdit.Location.Y);
            fieldComboBoxEdit.Visible = false;

            // Stays disabled until SetIsFiltered is called; Clear disables it again.
            btClearFilter.Enabled = false;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// The clear button sits at 48 + 600 + 10 = 658. The simple search button shares that spot
        /// and is shown only when SetFromDocumentForm hides the clear button. The full search
        /// button follows at 658 + 90 + 5 = 753.
        /// </summary>
        private void InitializeComponent()
        {
            this.searchTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.fieldComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btClearFilter = new System.Windows.Forms.Button();
            this.btSimpleSearch = new System.Windows.Forms.Button();
            this.btFullSearch = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.searchTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldComboBoxEdit.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // Search TextEdit
            //
            int searchTextEdit_Width = 600;
            this.searchTextEdit.EditValue = "";
            this.searchTextEdit.Location = new System.Drawing.Point(48, 2);
            this.searchTextEdit.Name = "searchTextEdit";
            this.searchTextEdit.Size = new System.Drawing.Size(searchTextEdit_Width, 20);
            this.searchTextEdit.TabIndex = 8;
            this.searchTextEdit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.searchTextEdit_KeyUp);
            // 
            // Search label
            //
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 16);
            this.label1.TabIndex = 7;
            this.label1.Text = MultiLang.TR.Translate("BLIKeg-1569", "Search:");
            // 
            // fieldComboBoxEdit
            // 
            this.fieldComboBoxEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fieldComboBoxEdit.EditValue = "";
            this.fieldComboBoxEdit.Location = new System.Drawing.Point(236, 2);
            this.fieldComboBoxEdit.Name = "fieldComboBoxEdit";
            this.fieldComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.fieldComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.fieldComboBoxEdit.Size = new System.Drawing.Size(336, 20);
            this.fieldComboBoxEdit.TabIndex = 9;
            // 
            // Reset filter button
            //
            this.btClearFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
            this.btClearFilter.Location = new System.Drawing.Point(48 + searchTextEdit_Width + 10, 2);
            this.btClearFilter.Name = "btClearFilter";
            this.btClearFilter.Size = new System.Drawing.Size(90, 20);
            this.btClearFilter.TabIndex = 10;
            this.btClearFilter.Text = MultiLang.TR.Translate("BLIKeg-1570", "Remove the filter");
            this.btClearFilter.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btClearFilter.UseVisualStyleBackColor = true;
            this.btClearFilter.Click += new System.EventHandler(this.BtClearFilter_Click);
            //
            // Simple search button 
            //
            this.btSimpleSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
            this.btSimpleSearch.Location = this.btClearFilter.Location;
            this.btSimpleSearch.Name = "btSimpleSearch";
            this.btSimpleSearch.Size = new System.Drawing.Size(90, 20);
            this.btSimpleSearch.TabIndex = 10;
            this.btSimpleSearch.Text = MultiLang.TR.Translate("BLIKcg-1449", "Search");
            this.btSimpleSearch.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btSimpleSearch.UseVisualStyleBackColor = true;
            this.btSimpleSearch.Visible = false;
            //
            // Full search button 
            //
            int left_pos = this.btSimpleSearch.Location.X + btSimpleSearch.Size.Width + 5;
            this.btFullSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
            this.btFullSearch.Location = new System.Drawing.Point(left_pos, 2);
            this.btFullSearch.Name = "btFullSearch";
            this.btFullSearch.Size = new System.Drawing.Size(90, 20);
            this.btFullSearch.TabIndex = 10;
            this.btFullSearch.Text = MultiLang.TR.Translate("BNLKdg-2523", "Search lines");
            this.btFullSearch.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btFullSearch.UseVisualStyleBackColor = true;
            this.btFullSearch.Visible = false;
            // 
            // SearchPanel
            // 
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.Controls.Add(this.btFullSearch);
            this.Controls.Add(this.btSimpleSearch);
            this.Controls.Add(this.btClearFilter);
            this.Controls.Add(this.fieldComboBoxEdit);
            this.Controls.Add(this.searchTextEdit);
            this.Controls.Add(this.label1);
            this.Name = "SearchPanel";
            this.Size = new System.Drawing.Size(604, 24);
            ((System.ComponentModel.ISupportInitialize)(this.searchTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldComboBoxEdit.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Raised by Find after SearchValue is set and before the grid filter is applied.
        /// </summary>
        public event EventHandler OnSearch;

        private bool _serchInGrid = true;
        public event System.Action ClearFilter;

        /// <summary>
        /// findClick is attached to both the simple button and OnSearch, so pressing Enter also
        /// reaches it through Find. Each call adds the handlers again.
        /// </summary>
        internal void SetFromDocumentForm(EventHandler findClick, EventHandler fullFindClick)
        {
            label1.Visible = false;
            btClearFilter.Visible = false;
            btSimpleSearch.Click += findClick;
            btSimpleSearch.Visible = true;
            btFullSearch.Click += fullFindClick;
            btFullSearch.Visible = true;
            OnSearch += findClick;
        }

        /// <summary>
        /// Only forwards to subscribers; it does not change grid filters or the button state.
        /// </summary>
        private void BtClearFilter_Click( object sender, EventArgs e )
        {
            if( ClearFilter != null )
            {
                ClearFilter();
            }
        }

        /// <summary>
        /// Resets the text and disables the clear button, but leaves any FilterInfo already set on
        /// grid columns.
        /// </summary>
        public void Clear()
        {
            searchTextEdit.Text = "";
            btClearFilter.Enabled = false;
        }

        public void SetIsFiltered()
        {
            btClearFilter.Enabled = true;
        }
        public bool SearchInGrid
        {
            get { return _serchInGrid; }
            set { _serchInGrid = value; }
        }
        /// <summary>
        /// The column and text of the last search, written by Find and SetSearchValue; the column
        /// may be null.
        /// </summary>
        public KeyValuePair<GridColumn, string> SearchValue { get; set; }

        public void SetGridView( GridView gridView )
        {
            // Returns early while Find is running or when the same view is passed again.
            if( isSearchinUpdate || this.gridView == gridView )
                return;

            if( this.gridView != null )
            {
                // The old view is unsubscribed first so its focus changes no longer overwrite
                // focusedColumn.
                this.gridView.FocusedColumnChanged -= new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler( this.gridView_FocusedColumnChanged );
            }

            this.gridView = gridView;

            // The combo is always rebuilt. A null view leaves it empty and clears the focused
            // column.
            fieldComboBoxEdit.Properties.Items.Clear();
            if( this.gridView != null )
            {
                this.gridView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler( this.gridView_FocusedColumnChanged );
                OnFocusedColumnChanged( gridView.FocusedColumn );
                foreach( GridColumn col in gridView.Columns )
                {
                    FieldComboBoxItem item = new FieldComboBoxItem( this.gridView, col );
                    fieldComboBoxEdit.Properties.Items.Add( item );
                }
            }
            else // Сетки нет
            {
                OnFocusedColumnChanged( null );
            }
        }

        /// <summary>
        /// A column that belongs to another view is ignored and the earlier state is kept. For a
        /// view captioned Items with column Price, the combo text becomes "[Items.Price]".
        /// </summary>
        private void OnFocusedColumnChanged( GridColumn focusedColumn )
        {
            if( focusedColumn == null )
            {
                this.fieldComboBoxEdit.Text = "";
                this.focusedColumn = null;
            }
            else if( this.gridView != focusedColumn.View )
            {
                // панель управляет только заданным gridView
                return;
            }
            else
            {
                this.fieldComboBoxEdit.Text = "[" + this.gridView.ViewCaption + "." + focusedColumn.Caption + "]";
                this.focusedColumn = focusedColumn;
            }
        }

        internal void SetSearchValue()
        {
            // A selected combo item wins over the focused column. If neither exists, the stored
            // column is null. The text is trimmed.
            FieldComboBoxItem selectedColumn = this.fieldComboBoxEdit.SelectedItem as FieldComboBoxItem;
            GridColumn gridColumn = focusedColumn;
            if( selectedColumn != null )
            {
                gridColumn = selectedColumn.Column;
            }
            SearchValue = new KeyValuePair<GridColumn, string>( gridColumn, searchTextEdit.Text.Trim() );
        }

        /// <summary>
        /// A null column returns without raising OnSearch or filtering.
        /// </summary>
        private void Find( string text, DevExpress.XtraGrid.Columns.GridColumn column )
        {
            if( column == null )
            {
                return;
            }

            try
            {
                this.isSearchinUpdate = true;
                SearchValue = new KeyValuePair<GridColumn, string>( column, text );
                if( OnSearch != null )
                {
                    OnSearch( this, EventArgs.Empty );
                }
                if( SearchInGrid )
                {
                    // The empty-text replacement happens after SearchValue is stored, so
                    // SearchValue keeps the empty string while the filter uses "NULL".
                    if( text == null || text == string.Empty )
                    {
                        text = "NULL";
                    }
                    // Quotes are doubled for the filter syntax: FieldName Name with text O'Neil
                    // gives [Name] LIKE 'O''Neil'.
                    column.FilterInfo = new DevExpress.XtraGrid.Columns.ColumnFilterInfo( string.Format( "[{0}] LIKE '{1}'", column.FieldName, text.Replace( "'", "''" ) ), text );
                }
            }
            catch
            {
                // Any exception from an OnSearch handler or from setting the filter leaves the
                // column with no filter.
                column.FilterInfo = null;
            }
            finally
            {
                this.isSearchinUpdate = false;
            }
        }


        private void gridView_FocusedColumnChanged( object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e )
        {
            OnFocusedColumnChanged( e.FocusedColumn );
        }

        private void searchTextEdit_KeyUp( object sender, System.Windows.Forms.KeyEventArgs e )
        {
            // Only Enter starts a search, and the text is trimmed before Find.
            if( e.KeyCode == System.Windows.Forms.Keys.Return && searchTextEdit.Text != null )
            {
                FieldComboBoxItem comboBoxItem = fieldComboBoxEdit.SelectedItem as FieldComboBoxItem;
                if( comboBoxItem != null )
                {
                    Find( searchTextEdit.Text.Trim(), comboBoxItem.Column );
                }
                else
                {
                    Find( searchTextEdit.Text.Trim(), this.focusedColumn );
                }
            }
        }

        // Убирает из поиска столбцы из передаваемого списка
        public void RemoveSearchColumn( string fieldNames )
        {
            string[] array = fieldNames.Split( ',' );
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection columnsCollection = this.fieldComboBoxEdit.Properties.Items;
            // Iterating from the end keeps the indexes of unvisited items valid after RemoveAt.
            for( int i = columnsCollection.Count - 1; i >= 0; i-- )
            {
                FieldComboBoxItem item = (FieldComboBoxItem)columnsCollection[i];

                // Matching is exact against FieldName, so "a, b" has the entry " b" with a leading
                // space.
                if( Array.IndexOf( array, item.Column.FieldName ) >= 0 )
                {
                    columnsCollection.RemoveAt( i );
                }
            }
        }

        /// <summary>
        /// Same as RemoveSearchColumn but matches Column.Name, and a null or empty list does
        /// nothing.
        /// </summary>
        public void RemoveSearchColumnName( string columnNames )
        {
            if( String.IsNullOrEmpty( columnNames ) )
            {
                return;
            }

            var columnNamesSet = new HashSet<string>( columnNames.Split( ',' ) );
            DevExpress.XtraEditors.Controls.ComboBoxItemCollection columnsCollection = this.fieldComboBoxEdit.Properties.Items;
            for( int i = columnsCollection.Count - 1; i >= 0; i-- )
            {
                FieldComboBoxItem item = (FieldComboBoxItem)columnsCollection[i];
                if( columnNamesSet.Contains( item.Column.Name ) == true )
                {
                    columnsCollection.RemoveAt( i );
                }
            }
        }

        /// <summary>
        /// Only sets the text; a search runs on the next Enter.
        /// </summary>
        public void SetSearchText( string searchText )
        {
            this.searchTextEdit.Text = searchText;
        }

        //chained classes
        internal class FieldComboBoxItem
        {
            /// <summary>
            /// One combo entry for a column of the bound view.
            /// </summary>
            private DevExpress.XtraGrid.Views.Grid.GridView gridView;
            private DevExpress.XtraGrid.Columns.GridColumn column;

            public FieldComboBoxItem( GridView gridView, GridColumn column )
            {
                this.gridView = gridView;
                this.column = column;
            }

            public GridColumn Column { get { return column; } }

            /// <summary>
            /// This is the text the combo shows, in the same bracketed format that
            /// OnFocusedColumnChanged writes.
            /// </summary>
            public override string ToString()
            {
                return "[" + gridView.ViewCaption + "." + column.Caption + "]";
            }
        }
    }

}
