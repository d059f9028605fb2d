/*
 * Modal dialog for editing a list of call parameters, each with a name, a TypeCode type and a
 * value, in a grid. SetParameters must run before the toolbar is used: it fills the type drop-down
 * with every TypeCode value and binds the grid to a copy of the supplied collection. Edits reach
 * the caller only through Parameters after the dialog closes. Toolbar buttons add, remove and
 * reorder rows in that copy, the value cell's button opens a string editor, and a name is rejected
 * when it is empty or already used.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using Alnotor.Warehouse;

namespace Alnotor.Warehouse.Design
{
	internal class ParametersEditorForm : System.Windows.Forms.Form
	{
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private Bar bar1;
        private BarButtonItem addButtonItem;
        private BarButtonItem removeButtonItem;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn nameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn typeColumn;
        private DevExpress.XtraGrid.Columns.GridColumn valueColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit valueItemButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox typeItemComboBox;
        private BarButtonItem upButtonItem;
        private BarButtonItem downButtonItem;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Passed on to StringEditorForm when a value is edited; it is not used otherwise in this
        /// form.
        /// </summary>
        private IActivity docType;
        private EnvironmentHost host;

		public ParametersEditorForm(IActivity docType, EnvironmentHost host)
		{
			InitializeComponent();

			// The icon comes from a resource in the assembly that holds EditorMainForm, not from
			// this form's own resources.
			System.IO.Stream stream = typeof(EditorMainForm).Assembly.GetManifestResourceStream(
				"Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			this.Icon = new Icon(stream);

			this.docType = docType;
			this.host = host;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ParametersEditorForm));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.addButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.upButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.downButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.typeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.typeItemComboBox = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.valueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.valueItemButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeItemComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueItemButtonEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(472, 304);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 0;
            this.cancelButton.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(396, 304);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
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
            this.upButtonItem,
            this.downButtonItem});
            this.barManager1.MaxItemId = 4;
            // 
            // bar1
            // 
            this.bar1.BarName = "Custom 1";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 1;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.addButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.upButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.downButtonItem)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.Text = "Custom 1";
            // 
            // addButtonItem
            // 
            this.addButtonItem.Caption = MultiLang.TR.Translate("BLIKZg-1367", "Add");
            this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
            this.addButtonItem.Hint = MultiLang.TR.Translate("BLIKZg-1367", "Add");
            this.addButtonItem.Id = 0;
            this.addButtonItem.Name = "addButtonItem";
            this.addButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButtonItem_ItemClick);
            // 
            // removeButtonItem
            // 
            this.removeButtonItem.Caption = MultiLang.TR.Translate("BLIKZg-1368", "Remove");
            this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
            this.removeButtonItem.Hint = MultiLang.TR.Translate("BLIKZg-1368", "Remove");
            this.removeButtonItem.Id = 1;
            this.removeButtonItem.Name = "removeButtonItem";
            this.removeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButtonItem_ItemClick);
            // 
            // upButtonItem
            // 
            this.upButtonItem.Caption = MultiLang.TR.Translate("BLIKZg-1369", "Up");
            this.upButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("upButtonItem.Glyph")));
            this.upButtonItem.Id = 2;
            this.upButtonItem.Name = "upButtonItem";
            this.upButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.upButtonItem_ItemClick);
            // 
            // downButtonItem
            // 
            this.downButtonItem.Caption = "Down";
            this.downButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("downButtonItem.Glyph")));
            this.downButtonItem.Id = 3;
            this.downButtonItem.Name = "downButtonItem";
            this.downButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.downButtonItem_ItemClick);
            // 
            // gridControl1
            // 
            this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridControl1.EmbeddedNavigator.Name = "";
            this.gridControl1.Location = new System.Drawing.Point(4, 28);
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.valueItemButtonEdit,
            this.typeItemComboBox});
            this.gridControl1.Size = new System.Drawing.Size(552, 268);
            this.gridControl1.TabIndex = 6;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.nameColumn,
            this.typeColumn,
            this.valueColumn});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ShowFilterPanel = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            // 
            // nameColumn
            // 
            this.nameColumn.Caption = MultiLang.TR.Translate("BLIKXw-672", "Name");
            this.nameColumn.FieldName = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.OptionsFilter.AllowAutoFilter = false;
            this.nameColumn.OptionsFilter.AllowFilter = false;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 0;
            // 
            // typeColumn
            // 
            this.typeColumn.Caption = MultiLang.TR.Translate("BLIKcA-1433", "Type");
            this.typeColumn.ColumnEdit = this.typeItemComboBox;
            this.typeColumn.FieldName = "Type";
            this.typeColumn.Name = "typeColumn";
            this.typeColumn.OptionsFilter.AllowAutoFilter = false;
            this.typeColumn.OptionsFilter.AllowFilter = false;
            this.typeColumn.Visible = true;
            this.typeColumn.VisibleIndex = 1;
            // 
            // typeItemComboBox
            // 
            this.typeItemComboBox.AutoHeight = false;
            this.typeItemComboBox.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.DropDown)});
            this.typeItemComboBox.Name = "typeItemComboBox";
            // 
            // valueColumn
            // 
            this.valueColumn.Caption = MultiLang.TR.Translate("BLIKbQ-1420", "Value");
            this.valueColumn.ColumnEdit = this.valueItemButtonEdit;
            this.valueColumn.FieldName = "Value";
            this.valueColumn.Name = "valueColumn";
            this.valueColumn.OptionsFilter.AllowAutoFilter = false;
            this.valueColumn.OptionsFilter.AllowFilter = false;
            this.valueColumn.Visible = true;
            this.valueColumn.VisibleIndex = 2;
            // 
            // valueItemButtonEdit
            // 
            this.valueItemButtonEdit.AutoHeight = false;
            this.valueItemButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.valueItemButtonEdit.Name = "valueItemButtonEdit";
            this.valueItemButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.valueItemButtonEdit_ButtonClick);
            // 
            // ParametersEditorForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(560, 334);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ParametersEditorForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = MultiLang.TR.Translate("BLIKeA-1552", "Call Parameters");
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeItemComboBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.valueItemButtonEdit)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Working copy bound to the grid; it stays null until SetParameters runs.
		/// </summary>
		private InvokeParameterCollection parameters;

		public InvokeParameterCollection Parameters
		{
			get { return parameters; }
		}

		/// <summary>
		/// Creates a new InvokeParameter for each entry and assigns its Name, Type and Value, so
		/// adding, removing or reordering rows in the grid leaves the caller's collection and its
		/// items unchanged.
		/// </summary>
		private InvokeParameterCollection GetParamsClone(InvokeParameterCollection parameters)
		{
			InvokeParameterCollection res = new InvokeParameterCollection();
			foreach( InvokeParameter param in parameters )
			{
				InvokeParameter par = new InvokeParameter();
				par.Name = param.Name;
				par.Type = param.Type;
				par.Value = param.Value;

				res.Add(par);
			}

			return res;
		}

		public void SetParameters(InvokeParameterCollection parameters)
		{
			if( parameters == null )
				throw new System.ArgumentNullException("parameters");

			typeItemComboBox.BeginInit();

			typeItemComboBox.Items.Clear();
			foreach( object type in System.Enum.GetValues(typeof(System.TypeCode)) )
				typeItemComboBox.Items.Add(type);

			typeItemComboBox.EndInit();
			
			this.parameters = GetParamsClone(parameters);
			this.gridControl1.DataSource = this.parameters;
		}

		private void AddItem()
		{
			// Commits any cell still being edited, so the name search below sees the current
			// names.
			if (gridView1.PostEditor())
				gridView1.UpdateCurrentRow();

			InvokeParameter newItem = new InvokeParameter();
			newItem.Type = System.TypeCode.String;
			// The search starts at "param" plus the row count and counts upward until a name is
			// free. For example, with rows param0, param3 and x the count is 3, param3 is taken,
			// and the new row gets param4.
			int count = parameters.Count;
			while(true)
			{
				string name = "param" + count;
				if (parameters.FindByName(name) == null)
				{
					newItem.Name = name;
					break;
				}
				count++;
			}
			this.parameters.Add(newItem);
			this.gridView1.RefreshData();
		}

		private void RemoveItem()
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length == 0)
				return;

			foreach( int row in selectedRows )
				this.gridView1.DeleteRow(row);
		}

		private void addButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			AddItem();
		}

		private void removeButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			RemoveItem();
		}

		private void valueItemButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// The button acts on the first selected row. The dialog's text is written back only on
			// OK, and the grid is refreshed because the object was changed directly.
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length == 0)
				return;

			InvokeParameter param = this.gridView1.GetRow(selectedRows[0]) as InvokeParameter;
			StringEditorForm form = new StringEditorForm(false, this.docType, this.host);
			form.EditText = param.Value;
			if (form.ShowDialog(this) == DialogResult.OK)
			{
				param.Value = form.EditText;
				this.gridView1.RefreshData();
			}
		}

		private void downButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			// Reordering needs exactly one selected row. The item is moved inside the bound
			// collection, and the focus then follows it with MoveNext.
			if (selectedRows == null || selectedRows.Length != 1)
				return;

			InvokeParameter param = this.gridView1.GetRow(selectedRows[0]) as InvokeParameter;
			int i = parameters.IndexOf(param);

			if( i == parameters.Count - 1 )
				return;

			parameters.RemoveAt(i);
			parameters.Insert(i + 1, param);

			this.gridView1.RefreshData();
			this.gridView1.MoveNext();
		}

		private void upButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			int[] selectedRows = this.gridView1.GetSelectedRows();
			if (selectedRows == null || selectedRows.Length != 1)
				return;

			InvokeParameter param = this.gridView1.GetRow(selectedRows[0]) as InvokeParameter;
			int i = parameters.IndexOf(param);

			// The i < 1 test covers both the first row and an item that IndexOf did not find (-1).
			if( i < 1 )
				return;

			parameters.RemoveAt(i);
			parameters.Insert(i - 1, param);

			this.gridView1.RefreshData();
			this.gridView1.MovePrev();
		}

		private void gridView1_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			// Only the Name column is validated; the type and value cells accept any input.
			if( this.gridView1.FocusedColumn == this.nameColumn )
			{
				string name = e.Value as string;
				InvokeParameter param = this.gridView1.GetRow(this.gridView1.FocusedRowHandle) as
					InvokeParameter;

				if( name == null || name == string.Empty )
				{
					e.ErrorText = MultiLang.TR.Translate("BLJUVg-2181", "The parameter name cannot be empty");
					e.Valid = false;
					return;
				}

				// Rows are compared by reference so that the edited row is skipped and keeping its
				// own name passes. For example, renaming param1 to param0 fails while another row
				// is named param0.
				foreach( InvokeParameter p in this.parameters )
				{
					if( param != p && name == p.Name )
					{
						e.ErrorText = MultiLang.TR.Translate("BLJUVg-2182", "The parameter name must be unique");
						e.Valid = false;
						return;
					}
				}
			}
		}
	}
}
