/*
 * Dialog that edits a key/value list in a grid, with a combo box offering the allowed keys and a
 * button cell that opens StringEditorForm for each value. SetDictionary copies the incoming
 * entries into a private ArrayList bound to the grid, so edits touch only the copies.
 * FillDictionary then clears the caller's collection and refills it from that list. Toolbar
 * buttons add, remove and reorder rows in the list, and row validation rejects empty or repeated
 * keys. SetDictionary must run before the form is shown, because every handler works on the list
 * it creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MultiLang;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Alnotor.Parsing;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class ParamsOperationActionEditorForm : Form
	{
		private Button okBtn, cancelBtn;
		private DevExpress.XtraGrid.GridControl gridControl;
		private GridView gridView1;
		private GridColumn keyColumn;
		private GridColumn valueColumn;
		private BarManager barManager1;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private Bar bar1;
		private BarButtonItem addButton;
		private BarButtonItem removeButton;
		private RepositoryItemComboBox repositoryItemComboBox1;
		private BarButtonItem upButton;
		private BarButtonItem downButton;
		private RepositoryItemButtonEdit repositoryItemButtonEdit1;

		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Passed on to each StringEditorForm opened from a value cell.
		/// </summary>
		private IActivity docType;
		private EnvironmentHost host;

		public ParamsOperationActionEditorForm(IActivity docType, EnvironmentHost host)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.docType = docType;
			this.host = host;
			repositoryItemButtonEdit1.ButtonClick += new ButtonPressedEventHandler(repositoryItemButtonEdit1_ButtonClick);
			gridView1.ValidateRow += new ValidateRowEventHandler(gridView1_ValidateRow);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ButtonActionsEditorForm));
			this.okBtn = new Button();
			this.cancelBtn = new Button();
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.keyColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemButtonEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.valueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
			this.barManager1 = new DevExpress.XtraBars.BarManager();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.addButton = new DevExpress.XtraBars.BarButtonItem();
			this.removeButton = new DevExpress.XtraBars.BarButtonItem();
			this.upButton = new DevExpress.XtraBars.BarButtonItem();
			this.downButton = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
			this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// okBtn
			// 
			this.okBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.okBtn.DialogResult = DialogResult.OK;
			this.okBtn.Location = new System.Drawing.Point( 408, 312 );
			this.okBtn.Name = "okBtn";
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = "OK";
			// 
			// cancelBtn
			// 
			this.cancelBtn.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.cancelBtn.DialogResult = DialogResult.Cancel;
			this.cancelBtn.Location = new System.Drawing.Point( 488, 312 );
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");
			// 
			// gridControl
			// 
			this.gridControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.gridControl.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.First.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Last.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Next.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.NextPage.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.Prev.Visible = false;
			this.gridControl.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
			this.gridControl.EmbeddedNavigator.Name = "";
			this.gridControl.EmbeddedNavigator.TextLocation = DevExpress.XtraEditors.NavigatorButtonsTextLocation.None;
			this.gridControl.Location = new System.Drawing.Point(4, 24);
			this.gridControl.MainView = this.gridView1;
			this.gridControl.Name = "gridControl";
			this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
																											  this.repositoryItemComboBox1,
																											  this.repositoryItemButtonEdit1});
			this.gridControl.Size = new System.Drawing.Size(564, 280);
			this.gridControl.TabIndex = 4;
			this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																									   this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.ActiveFilterEnabled = false;
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																							 this.keyColumn,
																							 this.valueColumn});
			this.gridView1.GridControl = this.gridControl;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsNavigation.AutoFocusNewRow = true;
			this.gridView1.OptionsView.ShowFilterPanel = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			// 
			// keyColumn
			// 
		    this.keyColumn.Caption = MultiLang.TR.Translate("BLIKeQ-1554", "Parameter");
			this.keyColumn.ColumnEdit = this.repositoryItemComboBox1;
			this.keyColumn.FieldName = "Key";
			this.keyColumn.Name = "keyColumn";
			this.keyColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.keyColumn.OptionsFilter.AllowAutoFilter = false;
			this.keyColumn.OptionsFilter.AllowFilter = false;
			this.keyColumn.UnboundType = DevExpress.Data.UnboundColumnType.String;
			this.keyColumn.Visible = true;
			this.keyColumn.VisibleIndex = 0;
			// 
			// repositoryItemButtonEdit1
			// 
			this.repositoryItemButtonEdit1.AutoHeight = false;
			this.repositoryItemButtonEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton()});
			this.repositoryItemButtonEdit1.Name = "repositoryItemButtonEdit1";
			// 
			// valueColumn
			// 
		    this.valueColumn.Caption = MultiLang.TR.Translate("BLIKbQ-1420", "Value");
			this.valueColumn.ColumnEdit = this.repositoryItemButtonEdit1;
			this.valueColumn.FieldName = "Value";
			this.valueColumn.Name = "valueColumn";
			this.valueColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.valueColumn.OptionsFilter.AllowAutoFilter = false;
			this.valueColumn.OptionsFilter.AllowFilter = false;
			this.valueColumn.Visible = true;
			this.valueColumn.VisibleIndex = 1;
			// 
			// repositoryItemComboBox1
			// 
			this.repositoryItemComboBox1.AutoHeight = false;
			this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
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
																				  this.addButton,
																				  this.removeButton,
																				  this.upButton,
																				  this.downButton});
			this.barManager1.MaxItemId = 4;
			// 
			// bar1
			// 
			this.bar1.BarName = "Custom 1";
			this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 1;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
																							  new DevExpress.XtraBars.LinkPersistInfo(this.addButton),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.removeButton),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.upButton),
																							  new DevExpress.XtraBars.LinkPersistInfo(this.downButton)});
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.DisableClose = true;
			this.bar1.OptionsBar.DisableCustomization = true;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.Text = "Custom 1";
			// 
			// addButton
			// 
		    this.addButton.Caption = MultiLang.TR.Translate("BLIKZg-1367", "Add");
			this.addButton.Glyph = ((System.Drawing.Image)(resources.GetObject("addButton.Glyph")));
			this.addButton.Id = 0;
			this.addButton.Name = "addButton";
			this.addButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButton_ItemClick);
			// 
			// removeButton
			// 
		    this.removeButton.Caption = MultiLang.TR.Translate("BLIKZg-1368", "Remove");
			this.removeButton.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButton.Glyph")));
			this.removeButton.Id = 1;
			this.removeButton.Name = "removeButton";
			this.removeButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButton_ItemClick);
			// 
			// upButton
			// 
		    this.upButton.Caption = MultiLang.TR.Translate("BLIKZg-1369", "Up");
			this.upButton.Glyph = ((System.Drawing.Image)(resources.GetObject("upButton.Glyph")));
			this.upButton.Id = 2;
			this.upButton.Name = "upButton";
			this.upButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.upButton_ItemClick);
			// 
			// downButton
			// 
		    this.downButton.Caption = MultiLang.TR.Translate("BLIKZg-1370", "Down");
			this.downButton.Glyph = ((System.Drawing.Image)(resources.GetObject("downButton.Glyph")));
			this.downButton.Id = 3;
			this.downButton.Name = "downButton";
			this.downButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.downButton_ItemClick);
            // 
			// ButtonActionsEditorForm
			this.AutoScaleBaseSize = new System.Drawing.Size( 5, 13 );
			this.ClientSize = new System.Drawing.Size( 576, 342 );
			this.Controls.Add(this.gridControl);
			this.Controls.Add( this.cancelBtn );
			this.Controls.Add( this.okBtn );
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControlTop);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ButtonActionsEditorForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The caller's collection, kept so that FillDictionary can rewrite it in place; list holds
		/// the working copies shown in the grid.
		/// </summary>
		StringEntryCollection dictionary;
		ArrayList list;
		/// <summary>
		/// Сюда надо передать заполненный словарь и набор полей для поля ключа.
		/// </summary>
		public void SetDictionary(StringEntryCollection dictionary, string[] parameters)
		{
			if (dictionary == null)
				throw new ArgumentNullException("dictionary");

			// Each entry is copied, so closing with Cancel leaves the caller's collection
			// untouched.
			list = new ArrayList();
			foreach(StringEntry entry in dictionary)
			{
				StringEntry item = new StringEntry(entry.Key,entry.Value);
				list.Add(item);
			}
			// An empty dictionary still gets one blank row, so the grid has a row to type into.
			if (list.Count == 0)
			{
				list.Add(new StringEntry());
			}

			this.dictionary = dictionary;

			gridControl.DataSource = list;
			// The parameter names become the drop-down choices of the key column.
			repositoryItemComboBox1.Items.AddRange(parameters);
		}

		public StringEntryCollection FillDictionary()
		{
			try
			{
				// Rows with a null or empty key are dropped, so a blank placeholder row is never
				// written back; for example, rows (A,1) and ("",2) yield the single entry A=1.
				dictionary.Clear();
				foreach(StringEntry entry in list)
				{
					if ((entry.Key != null)&&(entry.Key != string.Empty))
					{
						dictionary.Add(new StringEntry(entry.Key,entry.Value));
					}
				}
			}
			catch{}
			return dictionary;
		}

		private void addButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			// UpdateCurrentRow commits the cell being edited before the list changes, so text
			// still being typed is not lost.
			gridView1.UpdateCurrentRow();
			StringEntry item = new StringEntry();
			list.Add(item);
			gridView1.RefreshData();
		}

		private void removeButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			gridView1.UpdateCurrentRow();
			// The selected rows are view handles; each one is turned back into its StringEntry
			// before removal.
			int[] rows = gridView1.GetSelectedRows();
			if (rows == null)
				return;
			for (int i=0; i<rows.Length; i++)
			{
				StringEntry item = gridView1.GetRow(rows[i]) as StringEntry;
				if (item == null)
					continue;
				// The row whose handle equals the last list index is blanked instead of removed,
				// so the grid keeps at least one row; for example, with three rows, removing
				// handle 2 clears its key and value.
				if (rows[i] != list.Count - 1)
					list.Remove(item);
				else
				{
					item.Key = "";
					item.Value = "";
				}
			}
			gridView1.RefreshData();
		}

		private void gridView1_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			StringEntry item = e.Row as StringEntry;
			// Runs when the user leaves an edited row; an empty key, or a key already used by
			// another entry, marks the row invalid with a translated message.
			if ((item.Key == null)||(item.Key == string.Empty))
			{
                e.ErrorText = MultiLang.TR.Translate("BLI7Xg-2069", "The key cannot be empty");
				e.Valid = false;
				return;
			}
			foreach(StringEntry localRow in list)
			{
				if (item != localRow)
				{
					if (localRow.Key == item.Key)
					{
						e.ErrorText = MultiLang.TR.Translate("BLI7YQ-2070", "Keys cannot be repeated");
						e.Valid = false;
						return;
					}
				}
			}
		}

		private void upButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			int[] rows = gridView1.GetSelectedRows();
			// Moving works only with exactly one selected row; selecting several rows makes the
			// button do nothing.
			if ((rows == null)||(rows.Length > 1))
				return;
			StringEntry item = gridView1.GetRow(rows[0]) as StringEntry;
			int index = list.IndexOf(item);
			// An index below 1 covers both the first row and an item not found in the list (-1).
			if (index < 1)
				return;
			list.RemoveAt(index);
			list.Insert(index - 1, item);
			gridView1.RefreshData();
			// After the swap, focus follows the moved row one step up.
			gridView1.MovePrev();
		}

		private void downButton_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			int[] rows = gridView1.GetSelectedRows();
			if ((rows == null)||(rows.Length > 1))
				return;
			StringEntry item = gridView1.GetRow(rows[0]) as StringEntry;
			int index = list.IndexOf(item);
			// The last row cannot move further down.
			if (index == list.Count - 1)
				return;
			list.RemoveAt(index);
			list.Insert(index + 1, item);
			gridView1.RefreshData();
			gridView1.MoveNext();
		}

		private void repositoryItemButtonEdit1_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			int[] rows = gridView1.GetSelectedRows();
			// The value cell's button opens StringEditorForm with the row's current value; only OK
			// writes the edited text back and refreshes the grid.
			if ((rows == null)||(rows.Length == 0))
				return;
			StringEntry current = gridView1.GetRow(rows[0]) as StringEntry;
			StringEditorForm form = new StringEditorForm(true, docType, host);
			form.EditText = current.Value;
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				current.Value = form.EditText;
				gridView1.RefreshData();
			}
		}
	}
}
