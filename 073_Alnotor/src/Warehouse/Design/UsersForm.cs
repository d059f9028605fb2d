/*
 * Shows the user list of an environment host in a grid, with warehouse and field detail levels,
 * and lets the user search, sort, add, edit, remove and save users. The grid is bound to a working
 * collection, users, while origCollection keeps the full list that search, sorting and uniqueness
 * checks start from. Each search or header click builds a new collection from origCollection or
 * users and rebinds the grid, and RestoreUsers returns to the host's full list. Adding and editing
 * a user run through a NewUserForm dialog that calls back into AddUser, ChangeUser and Validate.
 * Edits set the changed flag, which drives the " *" title marker and the Save button, and saving
 * goes through envHost.SaveUsersAndGroups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Alnotor.Warehouse;
using System.ComponentModel.Design.Serialization;
using System.Data.OleDb;
using System.Data.SqlClient;
using DevExpress.XtraGrid.Columns;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System.Collections;
using Alnotor.Security;

namespace Alnotor.Warehouse.Design
{
	internal class UsersForm : System.Windows.Forms.Form, ITabForm
	{
		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView usersView;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private DevExpress.XtraGrid.Columns.GridColumn idColumn;
		private DevExpress.XtraGrid.Columns.GridColumn warehauseName;
		private DevExpress.XtraGrid.Columns.GridColumn nameColumn;
        private DevExpress.XtraGrid.Columns.GridColumn barcodeColumn;
		private DevExpress.XtraGrid.Columns.GridColumn groupRoleColumn;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControl1;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private DevExpress.XtraBars.Bar bar1;
		private DevExpress.XtraBars.BarButtonItem addButtonItem;
		private DevExpress.XtraBars.BarButtonItem removeButtonItem;
		private DevExpress.XtraBars.BarButtonItem removeAllButtonItem;
		private DevExpress.XtraGrid.Columns.GridColumn descriptionColumn;
		private DevExpress.XtraBars.BarButtonItem saveButtonItem;
		private DevExpress.XtraBars.BarButtonItem refreshButtonItem;
		private DevExpress.XtraBars.PopupMenu addPopupMenu;
		private GridView fieldsGridView;
		private GridColumn fieldNameColumn;
		private GridColumn fieldValueColumn;
		private GridView warehousesGridView;
        private SearchPanel searchPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.ComponentModel.Container components;

        /// <summary>
        /// Maps each role to its translated display name. The map is static and shared by all
        /// instances, and each constructor call rewrites the same three keys. Lookups use the
        /// dictionary indexer, so a role without an entry throws KeyNotFoundException.
        /// </summary>
        private static Dictionary<RoleUserGroup, string> roleToAlias = new Dictionary<RoleUserGroup, string>();
        /// <summary>
        /// Full user list that searches and sorts start from and that Id and Name uniqueness is
        /// checked against. After RestoreUsers it is the same object as users, and AddUser and
        /// RemoveUser test for that.
        /// </summary>
        private UserCollection origCollection;
        internal EnvironmentHost envHost;
        private StorageConnector connector;
        private Environment envr;
        private bool activated = false;
        /// <summary>
        /// True while the grid shows a search result or sorted copy instead of origCollection, so
        /// clearing the search only rebinds when something was filtered.
        /// </summary>
        private bool searchFiltered;
        /// <summary>
        /// Collection currently bound to the grid. It can be a search result, a sorted copy or the
        /// list of users without warehouses.
        /// </summary>
        private UserCollection users;
        private UserCollection removedUsers = new UserCollection();
        private bool changed;
        private string oldUserId;
        /// <summary>
        /// Ids that users had before an edit changed them, each stored once.
        /// </summary>
        internal StringCollection changedUserIds = new StringCollection();
        /// <summary>
        /// Users touched since the last save. ChecUsers checks them for warehouses before a save,
        /// and SetUnchanged empties the list.
        /// </summary>
        private UserCollection changedUsers = new UserCollection();

        private bool autoLoad = true;
        /// <summary>
        /// Caption used for every message box the form shows.
        /// </summary>
        string captionMessage = MultiLang.TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel");

        /// <summary>
        /// Private constructor that builds the shared parts. The public constructor chains to it
        /// before any host data is set.
        /// </summary>
        private UsersForm()
		{
            roleToAlias[RoleUserGroup.MobileDeviceUser] = MultiLang.TR.Translate("BLIyzg-1884", "Mobile user");
            roleToAlias[RoleUserGroup.DataExchange] = MultiLang.TR.Translate("BLIyzQ-1883", "External connection");
            roleToAlias[RoleUserGroup.Administrator] = MultiLang.TR.Translate("BLIyyw-1882", "Administrator");
            InitializeComponent();

			// @@ form icon
			var asm = typeof(EditorMainForm).Assembly;
			Stream stream;
			// The icon comes from an embedded resource in the assembly that defines
			// EditorMainForm, not from this form's resources.
			stream = asm.GetManifestResourceStream( "Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			this.Icon = new Icon(stream);

            // Built-in sorting is turned off on every column because UsersView_MouseDown sorts by
            // rebuilding the bound list. This keeps row handles equal to list indexes, which the
            // SelectedUser setter relies on.
            nameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            warehauseName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            idColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            descriptionColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            barcodeColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            groupRoleColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
        }

        /// <summary>
        /// Stores each user's current Id and Name in the extra fields "OldId" and "OldName", so a
        /// later change can be compared with the values at this point.
        /// </summary>
        private void SetExtProps(UserCollection users)
        {
            foreach (User user in users)
            {
                user.SetField("OldId", user.Id);
                user.SetField("OldName", user.Name);
            }
        }

        /// <summary>
        /// Shows the host's full user list again. origCollection and users become the same object,
        /// and the search state and search text are cleared.
        /// </summary>
        internal void RestoreUsers()
        {
            UserCollection users =envHost.Users;
            origCollection = users;
            SetUsers(users);
            searchFiltered = false;
            searchPanel.Clear();
        }

        /// <summary>
        /// Builds the title from the translated caption and adds " *" while there are unsaved
        /// changes. SetUnchanged strips that marker again.
        /// </summary>
        private void SetWindowText()
        {
            string text = MultiLang.TR.Translate("BLJSgQ-2165", "List of users");
            if (changed)
            {
                text += " *";
            }
            Text = text;
        }

		/// <summary>
		/// The host must be stored before RestoreUsers, which reads envHost.Users. The search panel
		/// is bound to usersView only after the grid has data, and the barcode and password columns
		/// are excluded from search.
		/// </summary>
		public UsersForm(UserGroup userGroup, EnvironmentHost envHost) : this()
		{
            this.envHost = envHost;
            connector = envHost.Connector;
            envr = envHost.LinkEnvironmentWhereChanged();
            RestoreUsers();
            SetWindowText();
            searchPanel.SetGridView(usersView);
            searchPanel.RemoveSearchColumn("BarcodeOnly,PasswordOnly");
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

		#region Buttons Handling

		/// <summary>
		/// Shows or hides OK and Cancel together, so the getter reads only the OK button.
		/// </summary>
		public bool ShowButtons
		{
			set
			{
				okButton.Visible = value;
				cancelButton.Visible = value;
			}
			get
			{ 
				return okButton.Visible;
			}
		}

        /// <summary>
        /// On the first activation only, scrolls the focused row into view. Later activations keep
        /// the scroll position the user left.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            if (!activated)
            {
                if (usersView.FocusedRowHandle >= 0)
                {
                    usersView.MakeRowVisible(usersView.FocusedRowHandle, true);
                }
                activated = true;
            }
            base.OnActivated(e);
        }
		#endregion

		/// <summary>
		/// Builds the controls. The grid has usersView as its main view, with a warehouses detail
		/// level that itself holds a fields level. usersView is read-only, so users are edited
		/// through the NewUserForm dialog. The role column has no field name and gets its text from
		/// usersView_CustomColumnDisplayText. Toolbar glyphs are read from the resource set of
		/// ProductsForm.
		/// </summary>
		private void InitializeComponent()
		{
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductsForm));
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.fieldsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.fieldNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.fieldValueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.usersView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.idColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.warehauseName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.barcodeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupRoleColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.warehousesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barManager1 = new DevExpress.XtraBars.BarManager();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.saveButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.refreshButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addPopupMenu = new DevExpress.XtraBars.PopupMenu();
            this.removeButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.removeAllButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.searchPanel = new Alnotor.Warehouse.Design.SearchPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warehousesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addPopupMenu)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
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
            gridLevelNode1.LevelTemplate = this.warehousesGridView;
            gridLevelNode1.RelationName = "Packing";
            gridLevelNode2.LevelTemplate = this.fieldsGridView;
            gridLevelNode2.RelationName = "Fields";
            gridLevelNode1.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            gridLevelNode1.RelationName = "Packing";
            gridLevelNode3.LevelTemplate = this.fieldsGridView;
            gridLevelNode3.RelationName = "Fields";
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.usersView;
            this.gridControl.Margin = new System.Windows.Forms.Padding(0);
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new System.Drawing.Size(751, 174);
            this.gridControl.TabIndex = 0;
            this.gridControl.UseEmbeddedNavigator = true;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.fieldsGridView,
            this.usersView,
            this.warehousesGridView});
            this.gridControl.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.gridControl_FocusedViewChanged);
            this.gridControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl_KeyDown);
            // 
            // fieldsGridView
            // 
            this.fieldsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.fieldNameColumn,
            this.fieldValueColumn});
            this.fieldsGridView.GridControl = this.gridControl;
            this.fieldsGridView.Name = "fieldsGridView";
            this.fieldsGridView.NewItemRowText = MultiLang.TR.Translate("BLIKeQ-1558", "field");
            this.fieldsGridView.OptionsMenu.EnableColumnMenu = false;
            this.fieldsGridView.OptionsMenu.EnableFooterMenu = false;
            this.fieldsGridView.OptionsView.ShowGroupPanel = false;
            this.fieldsGridView.ViewCaption = MultiLang.TR.Translate("BLIKeQ-1559", "Fields");
            // 
            // fieldNameColumn
            // 
            this.fieldNameColumn.Caption = MultiLang.TR.Translate("BLIKeQ-1560", "Field");
            this.fieldNameColumn.FieldName = "FieldName";
            this.fieldNameColumn.Name = "fieldNameColumn";
            this.fieldNameColumn.OptionsFilter.AllowAutoFilter = false;
            this.fieldNameColumn.OptionsFilter.AllowFilter = false;
            this.fieldNameColumn.Visible = true;
            this.fieldNameColumn.VisibleIndex = 0;
            // 
            // fieldValueColumn
            // 
            this.fieldValueColumn.Caption = MultiLang.TR.Translate("BLIKbQ-1420", "Value");
            this.fieldValueColumn.FieldName = "Value";
            this.fieldValueColumn.Name = "fieldValueColumn";
            this.fieldValueColumn.OptionsFilter.AllowAutoFilter = false;
            this.fieldValueColumn.OptionsFilter.AllowFilter = false;
            this.fieldValueColumn.Visible = true;
            this.fieldValueColumn.VisibleIndex = 1;
            // 
            // warehousesGridView
            // 
            this.warehousesGridView.Name = "warehousesGridView";
            this.warehousesGridView.ViewCaption = MultiLang.TR.Translate("BLIKew-1576", "Warehouses");
            this.warehousesGridView.NewItemRowText = MultiLang.TR.Translate("BLIKfg-1698", "warehouse");
            this.warehousesGridView.GridControl = this.gridControl;
            this.warehousesGridView.OptionsMenu.EnableColumnMenu = false;
            this.warehousesGridView.OptionsMenu.EnableFooterMenu = false;
            this.warehousesGridView.OptionsView.ShowGroupPanel = false;
            this.warehousesGridView.OptionsDetail.AllowExpandEmptyDetails = true;

            // 
            // warehauseName
            // 
            this.warehauseName.Caption = MultiLang.TR.Translate("BLIKeA-1550", "Warehouse");
            this.warehauseName.FieldName = "Name";
            this.warehauseName.Name = "colColumn";
            this.warehauseName.OptionsFilter.AllowAutoFilter = false;
            this.warehauseName.OptionsFilter.AllowFilter = false;
            this.warehauseName.Visible = true;
            this.warehauseName.VisibleIndex = 0;
            this.warehauseName.OptionsColumn.ReadOnly = true;
            this.warehousesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.warehauseName});
            this.usersView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.idColumn,
            this.nameColumn,
            this.descriptionColumn,
            this.barcodeColumn,
            this.groupRoleColumn});
            this.usersView.GridControl = this.gridControl;
			this.usersView.Name = "usersView";
            this.usersView.OptionsNavigation.AutoFocusNewRow = true;
            this.usersView.OptionsView.ShowGroupPanel = false;
            this.usersView.ViewCaption = MultiLang.TR.Translate("BLIKfw-1712", "user");
            this.usersView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.usersView_CustomColumnDisplayText);
            this.usersView.OptionsDetail.AllowExpandEmptyDetails = true;
            this.usersView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UsersView_KeyPress);
            this.usersView.DoubleClick += new System.EventHandler(this.UsersView_DoubleClick);
            this.usersView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UsersView_MouseDown);
            this.usersView.OptionsBehavior.Editable = false;
            // 
            // idColumn
            // 
            this.idColumn.Caption = MultiLang.TR.Translate("BLIKfg-1700", "Id");
            this.idColumn.FieldName = "Id";
            this.idColumn.Name = "idColumn";
            this.idColumn.OptionsFilter.AllowAutoFilter = false;
            this.idColumn.OptionsFilter.AllowFilter = false;
            this.idColumn.Visible = true;
            this.idColumn.VisibleIndex = 0;
            this.idColumn.OptionsColumn.ReadOnly = true;
            // 
            // nameColumn
            // 
            this.nameColumn.Caption = MultiLang.TR.Translate("BLIKXw-672", "Name");
            this.nameColumn.FieldName = "Name";
            this.nameColumn.Name = "nameColumn";
            this.nameColumn.OptionsFilter.AllowAutoFilter = false;
            this.nameColumn.OptionsFilter.AllowFilter = false;
            this.nameColumn.Visible = true;
            this.nameColumn.VisibleIndex = 1;
            // 
            // descriptionColumn
            // 
            this.descriptionColumn.Caption = MultiLang.TR.Translate("BLIKXw-907", "Description");
            this.descriptionColumn.FieldName = "Description";
            this.descriptionColumn.Name = "descriptionColumn";
            this.descriptionColumn.OptionsFilter.AllowAutoFilter = false;
            this.descriptionColumn.OptionsFilter.AllowFilter = false;
            this.descriptionColumn.Visible = true;
            this.descriptionColumn.VisibleIndex = 5;
            this.descriptionColumn.OptionsColumn.ReadOnly = true;
            // 
            // barcodeColumn
            // 
            this.barcodeColumn.Caption = MultiLang.TR.Translate("BLIKfw-1715", "Group");
            this.barcodeColumn.FieldName = "GroupName";
            this.barcodeColumn.Name = "barcodeColumn";
            this.barcodeColumn.OptionsFilter.AllowAutoFilter = false;
            this.barcodeColumn.OptionsFilter.AllowFilter = false;
            this.barcodeColumn.Visible = true;
            this.barcodeColumn.VisibleIndex = 2;
            // 
            // groupRoleColumn
            // 
            this.groupRoleColumn.Caption = MultiLang.TR.Translate("BLIKfg-1701", "Role");
            this.groupRoleColumn.Name = "groupRoleColumn";
            this.groupRoleColumn.OptionsFilter.AllowAutoFilter = false;
            this.groupRoleColumn.OptionsFilter.AllowFilter = false;
            this.groupRoleColumn.Visible = true;
            this.groupRoleColumn.VisibleIndex = 4;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(659, 227);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(80, 24);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = MultiLang.TR.Translate("BLIKZA-1349", "Cancel");
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(577, 227);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(80, 24);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.addButtonItem,
            this.removeButtonItem,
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
            this.saveButtonItem.Caption = MultiLang.TR.Translate("BLIKaw-1399", "Save");
            this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
            this.saveButtonItem.Hint = MultiLang.TR.Translate("BLIKaw-1399", "Save");
            this.saveButtonItem.Id = 2;
            this.saveButtonItem.Name = "saveButtonItem";
            this.saveButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.saveButtonItem_ItemClick);
            this.saveButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // refreshButtonItem
            // 
            this.refreshButtonItem.Caption = MultiLang.TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
            this.refreshButtonItem.Hint = MultiLang.TR.Translate("BLIKaA-1384", "Update");
            this.refreshButtonItem.Id = 3;
            this.refreshButtonItem.Name = "refreshButtonItem";
            this.refreshButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.refreshButtonItem_ItemClick);
            // 
            // addButtonItem
            // 
            this.addButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Default;
            this.addButtonItem.Caption = MultiLang.TR.Translate("BLIKZg-1367", "Add");
            this.addButtonItem.DropDownControl = this.addPopupMenu;
            this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
            this.addButtonItem.Hint = MultiLang.TR.Translate("BLIKZg-1367", "Add");
            this.addButtonItem.Id = 0;
            this.addButtonItem.Name = "addButtonItem";
            this.addButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.addButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.addButtonItem_ItemClick);
            this.addPopupMenu.Manager = this.barManager1;
            this.addPopupMenu.Name = "addPopupMenu";
            // 
            // removeButtonItem
            // 
            this.removeButtonItem.Caption = MultiLang.TR.Translate("BLIKZg-1368", "Remove");
            this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
            this.removeButtonItem.Hint = MultiLang.TR.Translate("BLIKZg-1368", "Remove");
            this.removeButtonItem.Id = 1;
            this.removeButtonItem.Name = "removeButtonItem";
            this.removeButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.removeButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeButtonItem_ItemClick);
            // 
            // removeAllButtonItem
            // 
            this.removeAllButtonItem.Caption = MultiLang.TR.Translate("BLIKfw-1717", "Clear the list of users");
            this.removeAllButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
            this.removeAllButtonItem.Hint = MultiLang.TR.Translate("BLIKfw-1716", "Clear the current list of users");
            this.removeAllButtonItem.Id = 2;
            this.removeAllButtonItem.Name = "removeAllButtonItem";
            this.removeAllButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.removeAllButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeAllButtonItem_ItemClick);
            // 
            // searchPanel
            // 
            this.searchPanel.BackColor = System.Drawing.SystemColors.HighlightText;
            this.searchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchPanel.Location = new System.Drawing.Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new System.Drawing.Size(751, 23);
            this.searchPanel.TabIndex = 5;
            this.searchPanel.OnSearch += new System.EventHandler(this.SearchPanel_OnSearch);
            this.searchPanel.ClearFilter += new System.Action(this.SearchPanel_ClearFilter);
            this.searchPanel.SearchInGrid = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.searchPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(751, 23);
            this.panel1.TabIndex = 6;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.Controls.Add(this.gridControl);
            this.panel2.Location = new System.Drawing.Point(0, 49);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(751, 174);
            this.panel2.TabIndex = 7;
            // 
            // UsersForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(751, 257);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControl1);
            this.Name = "UsersForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = MultiLang.TR.Translate("BLIKXw-943", "User");
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warehousesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usersView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addPopupMenu)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Returns the translated role name of the user's group, or an empty string when no group
        /// has the user's GroupId.
        /// </summary>
        string GetRoleAlias(User user)
        {
            UserGroup group = Authorization.Groups.FindById(user.GroupId);
            if (group != null)
            {
                return roleToAlias[group.Role];
            }
            return "";
        }

        /// <summary>
        /// A click on a column header sorts by rebuilding the list instead of using grid sorting.
        /// The current users are ordered ascending by the clicked column, and every click sorts
        /// ascending again. For example, clicking Name while users holds "b", "a" rebinds the grid
        /// to a new list "a", "b" and marks the view as filtered, so clearing the search brings
        /// back the host's order.
        /// </summary>
        private void UsersView_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = (sender as GridView).CalcHitInfo(new Point(e.X, e.Y));
            if (hi.InColumn)
            {
                IEnumerable<User> orderUsers = null;
                switch (hi.Column.FieldName)
                {
                    case "Id":
                        orderUsers = users.OfType<User>().OrderBy(u => u.Id);
                        break;
                    case "Name":
                        orderUsers = users.OfType<User>().OrderBy(u => u.Name);
                        break;
                    case "Description":
                        orderUsers = users.OfType<User>().OrderBy(u => u.Description);
                        break;
                    case "GroupName":
                        orderUsers = users.OfType<User>().OrderBy(u => u.GroupName);
                        break;
                    default:
                        // The role column has no field name, so it is matched by control name and
                        // sorted by its translated alias. Any other column leaves orderUsers null,
                        // and RefreshUsers then does nothing.
                        if (hi.Column.Name == "groupRoleColumn")
                        {
                            orderUsers = users.OfType<User>().OrderBy(u => GetRoleAlias(u));
                        }
                        break;
                }
                RefreshUsers(orderUsers);
            }
            
        }

        /// <summary>
        /// Double-clicking opens the editing dialog for the focused row. If the row is not a User,
        /// the cast gives null and the dialog gets null, the same call AddRecord uses to create a
        /// new user.
        /// </summary>
        private void UsersView_DoubleClick(object sender, EventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null)
                return;
            User user = gridView.GetRow(gridView.FocusedRowHandle) as User;
            InitForm(user);
        }

        /// <summary>
        /// Enter ('\r') opens the editing dialog for the focused user in the same way as a double
        /// click.
        /// </summary>
        private void UsersView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar != '\r')
                return;
            GridView gridView = sender as GridView;
            if (gridView == null)
                return;
            User user = gridView.GetRow(gridView.FocusedRowHandle) as User;
            InitForm(user);
        }

		/// <summary>
		/// Opens a modal NewUserForm that works on the shared users list and this form. If filling
		/// the dialog throws, the exception is swallowed and null is returned without showing
		/// anything.
		/// </summary>
		private Control InitForm(User user)
		{
            NewUserForm frmUser = new NewUserForm(user, users, this);
			frmUser.ShowControlButtons = true;
			try
			{
				FillForm (frmUser);
			}
			catch
			{
				frmUser = null;
				return frmUser;
			}
			frmUser.ShowDialog();
			return frmUser;
		}

        /// <summary>
        /// Every host reference has to be set on the dialog before its own FillForm runs, which
        /// reads them.
        /// </summary>
        private void FillForm(NewUserForm userFrm)
        {
            userFrm.Environment = envHost.LinkEnvironmentWhereChanged();
            userFrm.Warehouses = envHost.LinkWarehouses();
            userFrm.Authorization = envHost.Authorization;
            userFrm.EnvironmentHost = envHost;
            userFrm.DesignHost = envHost;
            userFrm.FillForm();
        }

		/// <summary>
		/// Checks an edited grid cell. Id and Name must not be empty and must not belong to another
		/// user in the full list. A password or barcode must not match another user's barcode.
		/// </summary>
		private void UsersView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			GridView gridView = sender as GridView;
			if (gridView==null) return;

			string val = e.Value as string;
			User user = gridView.GetRow(gridView.FocusedRowHandle) as User;
			string fieldName = gridView.FocusedColumn.FieldName;

			if (fieldName == "Id")
			{
				string oldValue = user.Id;
				string newValue = val;
				if (string.IsNullOrEmpty(newValue))
				{
					e.ErrorText = MultiLang.TR.Translate("BLI2VQ-1961", "The Id must not be empty!");
					e.Valid = false;
					return;
				}
                User findUser = origCollection.FindById(newValue);
				if (findUser!=null && findUser!=user)
				{
                    e.ErrorText = MultiLang.TR.Translate("BLI2Vg-1962", "The ID must be unique!");
					e.Valid = false;
					return;
				}
			}
			else if (fieldName == "Name")
			{
				string oldValue = user.Name;
				string newValue = val;
				if (newValue == null || newValue == String.Empty)
				{
                    e.ErrorText = MultiLang.TR.Translate("BLI2UA-1959", "The name should not be empty!");
					e.Valid = false;
					return;
				}
                User findUser = origCollection.FindByName(newValue);
				if (findUser!=null && findUser!=user)
				{
                    e.ErrorText = MultiLang.TR.Translate("BLI2UA-1960", "The name must be unique!");;
					e.Valid = false;
					return;
				}
			}
            else if (fieldName == "PasswordOnly" || fieldName == "BarcodeOnly")
            {
                string newValue = val;
                if (!string.IsNullOrEmpty(newValue))
                {
                    // The barcode is looked up three times: as typed, then as its MD5 hash string,
                    // then as the string form of its MD5 digest. This catches a duplicate
                    // whichever of these forms another user's barcode is stored in.
                    User barcodeUser = envHost.Users.FindByBarcode(newValue);
                    
                    if (barcodeUser == null)
                        barcodeUser = envHost.Users.FindByBarcode(MD5.ComputeMD5HashFromString(newValue));
                    if (barcodeUser == null)
                        barcodeUser = envHost.Users.FindByBarcode(MD5.Digest(newValue).ToString());

                    if (barcodeUser != null && barcodeUser != user)
                    {
                        e.ErrorText = MultiLang.TR.Translate("BLI2Qg-1958", "The password must be unique!");
                        e.Valid = false;
                        // Besides rejecting the value, a configuration error that names the other
                        // user is added to the host's error list.
                        envHost.LinkErrors.Add(new ConfigError(user, string.Format(MultiLang.TR.Translate("BLI2Mg-1954", "The {0} user has the same barcode!"), barcodeUser.Name), true));
                        return;
                    }
                }
            }
		}

		/// <summary>
		/// Reports every master row as having details, so the warehouse and field levels can be
		/// expanded even when they are empty.
		/// </summary>
		private void UsersView_MasterRowEmpty(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventArgs e)
		{
			e.IsEmpty = false;
		}

        /// <summary>
        /// Builds a map from group id to translated role name for all groups. If two groups share
        /// an id, the later one wins. The map is rebuilt on every call.
        /// </summary>
        private Dictionary<string, string> GetGroupRoles()
        {
            var userGroups = from u in Authorization.Groups.OfType<UserGroup>()
                             select new { Key = u.Id, Value = roleToAlias[u.Role] };
            Dictionary<string, string> dict = new Dictionary<string, string>();
            foreach (var item in userGroups)
            {
                dict[item.Key] = item.Value;
            }
            return dict;        
        }

        /// <summary>
        /// Lazily yields users from the full list whose group's role name contains the search text,
        /// ignoring case. Users whose group is unknown are skipped.
        /// </summary>
        IEnumerable<User> FindGroupRole(Dictionary<string, string> roles, string searchValue)
        {
            foreach (var user in from User user in origCollection select user)
            {
                if (roles.ContainsKey(user.GroupId) && roles[user.GroupId].Contains(searchValue, StringComparison.CurrentCultureIgnoreCase))
                {
                    yield return user;
                }
            }        
        }

        /// <summary>
        /// Copies the sequence into a new collection, so a lazy query runs here and the result is a
        /// separate collection from origCollection. The grid is then rebound and marked as
        /// filtered, and the toolbar is updated. A null sequence leaves everything unchanged.
        /// </summary>
        private void RefreshUsers(IEnumerable<User> resUsers)
        {
            if (resUsers == null)
                return;
            UserCollection users = new UserCollection(resUsers.ToList());
            ResetFocus();
            SetUsers(users);
            searchFiltered = true;
            searchPanel.SetIsFiltered();
            UpdateButtons(ActiveView);
            gridControl.Focus();
        }

        /// <summary>
        /// Restores the full list only if a search or sort replaced it.
        /// </summary>
        void SearchPanel_ClearFilter()
        {
            if (searchFiltered)
            {
                RestoreUsers();
            }
        }

        /// <summary>
        /// An empty search while filtered shows the full list again but leaves searchFiltered set.
        /// Otherwise every user of the full list is matched on all text fields.
        /// </summary>
        void SearchPanel_OnSearch(object sender, EventArgs e)
        {
            var searchData = searchPanel.SearchValue;
            if (string.IsNullOrEmpty(searchData.Value) && searchFiltered)
            {
                SetUsers(origCollection);
                return;
            }
            try
            {
                IEnumerable<User> resUsers = null;
                string searchValue = searchData.Value;
                // The query is lazy and runs inside RefreshUsers' ToList, so an exception from
                // FindInAllFields surfaces there and is swallowed by the catch below.
                resUsers =
                    from User user in origCollection
                    where FindInAllFields(user, searchValue)
                    select user;
                RefreshUsers(resUsers);
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Checks Id, Name, Description, group name and finally the role alias, ignoring case, and
        /// stops at the first match. The role check comes last because it rebuilds the group map on
        /// every call.
        /// </summary>
        bool FindInAllFields(User user, string word)
        {
            if (StringExtension.ContainsCurrentCultureIgnoreCase(user.Id, word))
                return true;
            if (StringExtension.ContainsCurrentCultureIgnoreCase(user.Name, word))
                return true;
            if (StringExtension.ContainsCurrentCultureIgnoreCase(user.Description, word))
                return true;
            if (StringExtension.ContainsCurrentCultureIgnoreCase(user.GroupName, word))
                return true;
            Dictionary<string, string> roles = GetGroupRoles();
            if (roles.ContainsKey(user.GroupId) && StringExtension.ContainsCurrentCultureIgnoreCase(roles[user.GroupId], word))
                return true;
            return false;
        }

        /// <summary>
        /// When the form is closed without a button result, unsaved changes prompt the user. Yes
        /// becomes OK, No becomes Cancel, and Cancel keeps the form open. Any close that is not
        /// Cancel, with changes pending, then saves. If the save leaves the changed flag set,
        /// because a changed user has no warehouse or the host save failed, the close is cancelled.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (DialogResult == System.Windows.Forms.DialogResult.None)
            {
                if (changed)
                {
                    DialogResult result = MessageBox.Show(this, MultiLang.TR.Translate("BLJSrA-2166", "Save a list of users"), captionMessage,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (result == DialogResult.Yes)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                    else if (result == DialogResult.No)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
                    else if (result == DialogResult.Cancel)
                    {
                        e.Cancel = true;
                    }
                }
            }
            if (DialogResult != System.Windows.Forms.DialogResult.Cancel && changed && !e.Cancel)
            {
                Save();
                if (changed)
                    e.Cancel = true;
            }
            base.OnClosing(e);
        }

        /// <summary>
        /// Returns the bound collection, which may be a filtered or sorted subset rather than the
        /// full list.
        /// </summary>
        public UserCollection Users
        {
            get
            {
                return users;
            }
        }

        public UserCollection RemovedUsers
        {
            get
            {
                return removedUsers;
            }
        }

        /// <summary>
        /// Uses different padding around the grid depending on whether the form is hosted inside
        /// another control or shown as a window of its own.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (this.Parent != null)
            {
                panel2.Padding = new Padding(0, 0, 17, 4);
            }
            else
            {
                panel2.Padding = new Padding(0, 5, 0, 0);
            }
        }

		/// <summary>
		/// Binding an empty list first makes the grid rebind even when the same collection object
		/// is passed again, as removeAllButtonItem_ItemClick does after clearing it.
		/// </summary>
		public void SetUsers (UserCollection users)
		{
			if (users==null)
				throw new ArgumentNullException("users");
			this.users = users;
            gridControl.BeginUpdate();
            gridControl.DataSource = new List<object>();
            gridControl.DataSource = users;
            gridControl.EndUpdate();
		}

        public UserCollection GetUsers()
		{
            return users;
		}

        #region Ð—Ð°Ð³Ñ€ÑÐ·ÐºÐ°
        public bool AutoLoad
        {
            get
            {
                return autoLoad;
            }
            set
            {
                autoLoad = value;
            }
        }

        /// <summary>
        /// Sets up the toolbar for the view that has focus once the controls exist, and puts
        /// keyboard focus on the grid.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            UpdateButtons(ActiveView);
            gridControl.Focus();
        }

        /// <summary>
        /// Loads users from the storage connector when there is one. Without a connector it uses
        /// Authorization.Users, but only when the authorization XML file exists in the current data
        /// storage folder. A connector error is logged and shown, and the method returns with the
        /// grid unchanged. Otherwise a missing result becomes an empty collection and the change
        /// state is reset.
        /// </summary>
        private void LoadUsers()
        {
            UserCollection users = null;
            Cursor.Current = Cursors.WaitCursor;
            if (connector != null)
            {
                try
                {
                    users = connector.GetUsers();
                }
                catch (Exception exc)
                {
                    Alnotor.Log.Write(exc);
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show(
                        string.Format(MultiLang.TR.Translate("BLJSsw-2167", "Failed to list users. Error: {0}."), exc.Message),
                        captionMessage, MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
            }       
            else
            {
                string dirName = Settings.CurrentSettings.CurrentDataStorage;
                string fileName = System.IO.Path.Combine(dirName, "Alnotor.Warehouse.Authorization.xml");
                if (File.Exists(fileName))
                {
                    Authorization autorizationcs = DataUtil.LoadObjectFromFile(fileName) as Authorization;
                    users = Authorization.Users;
                }                
            }

            if (users == null)
                users = new UserCollection();
            removedUsers.Clear();
            SetUsers(users);
            SetUnchanged();
            Cursor.Current = Cursors.Default;
        }
        #endregion

        /// <summary>
        /// The getter returns null when no row is focused. The setter uses the user's index in
        /// Users as the row handle, which matches because grid sorting is off. A user not in the
        /// list leaves the focus unchanged.
        /// </summary>
        public User SelectedUser
        {
            get
            {
                if (usersView.FocusedRowHandle >= 0)
                {
                    return usersView.GetRow(usersView.FocusedRowHandle) as User;                    
                }
                return null;
            }
            set
            {
                if (value == null)
                {
                    usersView.FocusedRowHandle = -1;
                }
                else
                {
                    int u = Users.IndexOf(value);
                    if (u >= 0)
                    {
                        usersView.FocusedRowHandle = u;
                        usersView.MakeRowVisible(u, true);
                    }
                }
            }
        }

        /// <summary>
        /// Only when the grid shows a separate filtered or sorted collection does the user also
        /// have to be taken out of origCollection. When both are the same object, the row deletion
        /// that follows removes it from the shared list.
        /// </summary>
        private void RemoveUser(User user)
        {
            if (user != null && this.origCollection != Users)
            {
                origCollection.Remove(user);
            }
        }


        #region Ð£Ð¿Ñ€Ð°Ð²Ð»ÐµÐ½Ð¸Ðµ ÑÐ¿Ð¸ÑÐºÐ¾Ð¼

        /// <summary>
        /// Deletes the selected rows of the focused view. Each user row asks for its own
        /// confirmation, and a refusal skips only that row. Warehouse and field rows are deleted
        /// without asking, and the owning user is then marked as changed. Any deletion saves at
        /// once through SaveChanged.
        /// </summary>
        private void RemoveRecord()
        {
            try
            {
                GridView gridView = gridControl.FocusedView as GridView;
                if (gridView != null)
                {
                    ResetFocus();
                    int[] rows = gridView.GetSelectedRows();
                    if (rows == null || rows.Length == 0)
                        return;
                    bool deletedUser = false;
                    foreach (int row in rows)
                    {
                        if (gridView == usersView)
                        {
                            User user = gridView.GetRow(row) as User;
                            if (MessageBox.Show(string.Format(MultiLang.TR.Translate("BLJY6A-2239", "Delete user {0}?"), user.Name)
                                , captionMessage, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                                != DialogResult.OK)
                            {
                                continue;
                            }
                            RemoveUser(user);
                        }
                        gridView.DeleteRow(row);
                        deletedUser = true;
                    }
                    if (gridView != usersView)
                    {
                        AddFocusedUserToChanged();
                    }
                    if (deletedUser)
                    {
                        SaveChanged();
                        OnExpandedViewChanged(gridView);
                    }
                }
            }
            catch (Exception exc)
            {
                Alnotor.Log.Write(exc);
                MessageBox.Show(this, string.Format(MultiLang.TR.Translate("BLIYyw-1840", "Error deleting record: {0}")
                , exc.Message), captionMessage, MessageBoxButtons.OK,
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Prefers the detail view that last received focus over the grid's focused view, so the
        /// new record goes to the level the user expanded last.
        /// </summary>
        public void AddRecord()
        {
            GridView gridView = gridControl.FocusedView as GridView;
            if (expandedView != null)
                gridView = expandedView;
            AddRecord(gridView);
        }

        /// <summary>
        /// A master view (no SourceView) opens the dialog for a new user. A fields level gets a new
        /// field, and a warehouses level lets the user pick a warehouse not yet assigned.
        /// </summary>
        void AddRecord(GridView gridView)
        {
            try
            {
                GridView gv = gridView;
                if (gv != null)
                {
                    ResetFocus();
                    object ds = gv.DataSource;
                    GridView viewSource = gv.SourceView as GridView;
                    if (viewSource == null)
                    {
                        InitForm(null);
                        return;
                    }
                    if (viewSource == fieldsGridView)
                    {
                        FieldValueCollection fields = (ds as FieldValueCollection);
                        FieldValue fv = new FieldValue();
                        string fieldName = null;
                        GridView parentView = gv.ParentView as GridView;
                        // The new field takes the first schema field not yet present. If all are
                        // used, a name is generated from the translated word "field" plus a
                        // number, starting at the current count and counting up until it is
                        // unique. For example, with 3 fields and the generated "field3" taken, the
                        // result is "field4".
                        foreach (FieldInfo fieldInfo in envr.ProductSchema.Fields)
                        {
                            if (fields.FindByFieldName(fieldInfo.FieldName) == null)
                            {
                                fieldName = fieldInfo.FieldName;
                                break;
                            }
                        }
                        if (fieldName == null)
                        {
                            int n = 0;
                            do
                            {
                                fieldName = MultiLang.TR.Translate("BNgcPg-2527", "field") + (fields.Count + n).ToString();
                                n++;
                            } while (fields.ContainsField(fieldName));
                        }
                        fv.FieldName = fieldName;
                        fields.Add(fv);
                    }
                    else if (viewSource == warehousesGridView)
                    {
                        WarehouseCollection wsds = (ds as WarehouseCollection);
                        // Offers only warehouses that are not yet in this user's list. The user's
                        // warehouse id string is then rewritten from the updated list as ids
                        // joined by '|'. For example, ids A and B give "A|B".
                        IEnumerable<Alnotor.Warehouse.Warehouse> whsNotChoosen = envr.Warehouses.Cast<Alnotor.Warehouse.Warehouse>().Where(w => !wsds.Contains(w));
                        if (whsNotChoosen == null || whsNotChoosen.Count() == 0)
                        {
                            MessageBox.Show(MultiLang.TR.Translate("BLJSNA-2155", "There are no free warehouses to choose from"));
                            return;
                        }
                        WarehouseSelectedForm whSelector = new WarehouseSelectedForm(whsNotChoosen.ToArray());
                        if (whSelector.ShowDialog() != DialogResult.OK)
                        {
                            return;
                        }
                        GridView parentGridView = gv.ParentView as GridView;
                        User user = parentGridView.GetRow(parentGridView.FocusedRowHandle) as User;
                        if (user != null)
                        {
                            wsds.Add(whSelector.Result);
                            user.WarehouseIdsString = string.Join("|", (from Alnotor.Warehouse.Warehouse w in wsds select w.Id).ToArray());
                        }
                    }
                    // After a detail record is added, the owning user is marked as changed, and
                    // the new last row gets focus and its first column's editor is opened.
                    SetChanged();
                    if (viewSource != null)
                    {
                        AddFocusedUserToChanged();
                    }
                    gv.RefreshData();
                    gv.MakeRowVisible(gv.RowCount - 1, true);
                    gv.FocusedRowHandle = gv.RowCount - 1;
                    if (gv.Columns.Count > 0)
                    {
                        gv.FocusedColumn = gv.Columns[0];
                        gv.ShowEditor();
                    }
                    OnExpandedViewChanged(gv);
                }
            }
            catch (Exception exc)
            {
                Alnotor.Log.Write(exc);
                MessageBox.Show(this, string.Format(MultiLang.TR.Translate("BLIYwg-1837", "Error adding an entry: {0}")
                    , exc.Message), captionMessage, MessageBoxButtons.OK,
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }

        }

        /// <summary>
        /// Saves to the host right away. Success clears all change tracking, and failure keeps the
        /// changed state and the Save button.
        /// </summary>
        private void SaveChanged()
        {
            if (envHost.SaveUsersAndGroups())
            {
                SetUnchanged();                
            }
            else
            {
                SetChanged();
            }
        }

        /// <summary>
        /// Called back when a new user is added. The user goes into the full list, and also into
        /// the shown list when that is a separate collection. A user without warehouses gets the
        /// environment's only warehouse when there is exactly one. changedUsers keeps the user only
        /// if the save fails, because a successful save clears it.
        /// </summary>
        internal void AddUser(User user)
        {
            origCollection.Add(user);
            if (origCollection != Users)
            {
                Users.Add(user);
            }
            if (user.Warehouses.Count == 0  && envr.Warehouses.Count == 1)
            {
                user.Warehouses.Add(envr.Warehouses[0]);
            }
            changedUsers.Add(user);
            SaveChanged();
        }

        /// <summary>
        /// Called back after a user has been edited. It only saves the current state.
        /// </summary>
        internal void ChangeUser(User user)
        {
            SaveChanged();
        }

        private void removeButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RemoveRecord();
        }

        /// <summary>
        /// After confirmation, each shown user is removed from the full list, and only then is the
        /// shown list emptied. The loop has to run first, or there would be nothing left to remove.
        /// When nothing is filtered, the shown list is origCollection itself, so the whole list is
        /// emptied.
        /// </summary>
        private void removeAllButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (MessageBox.Show(MultiLang.TR.Translate("BLJY8A-2241", "Clear the current list of users?")
                , captionMessage, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }
            try
            {
                foreach (User user in users)
                {
                    RemoveUser(user);
                }
                users.Clear();
                SetUsers(users);
                SaveChanged();
            }
            catch (Exception exc)
            {
                Alnotor.Log.Write(exc);
                this.Cursor = Cursors.Default;
                MessageBox.Show(
                    string.Format(MultiLang.TR.Translate("BLJY7g-2240", "The user list could not be cleared. Error: {0}."), (exc.Message + "\r\n" + exc.StackTrace)),
                    captionMessage, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The host's CheckAddUser runs first. The target view comes from the button's Tag, set by
        /// UpdateButtons or by a choice in the drop-down menu.
        /// </summary>
        private void addButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            envHost.CheckAddUser();
            GridView gridView = e.Item.Tag as GridView;
            AddRecord(gridView);
        }

        /// <summary>
        /// Fills the unbound role column and the group column from the user's group. When no group
        /// matches, the default text stays.
        /// </summary>
        private void usersView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.Name == "groupRoleColumn" || e.Column.FieldName == "GroupName")
            {
                GridView gv = sender as GridView;
                if (gv == null)
                    return;
                User user = gv.GetRow(e.RowHandle) as User;
                if (user == null)
                    return;
                UserGroup userGroup = Authorization.Groups.FindById(user.GroupId);
                if (userGroup != null)
                {
                    if (e.Column.Name == "groupRoleColumn")
                    {
                        e.DisplayText = roleToAlias[userGroup.Role];
                    }
                    else
                    {
                        e.DisplayText = userGroup.Name;
                    }
                }
            }
        }

        #endregion

        public bool Changed
        {
            get
            {
                return changed;
            }
        }

        /// <summary>
        /// The " *" marker is added only on the change from clean to changed, so it never appears
        /// twice.
        /// </summary>
        void SetChanged()
        {
            if (!changed)
            {
                this.changed = true;
                Text += " *";
            }
            if (saveButtonItem.Visibility != DevExpress.XtraBars.BarItemVisibility.Always)
            {
                saveButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
            }
        }

        /// <summary>
        /// When an Id cell of the master view changes and a previous id was recorded, that id is
        /// added to changedUserIds once and the record is cleared. Any cell change then marks the
        /// focused user and the form as changed.
        /// </summary>
        private void usersView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (e.Column.View == usersView && e.Column.FieldName == "Id" && oldUserId != null && oldUserId != string.Empty)
            {
                if (!changedUserIds.Contains(oldUserId))
                {
                    changedUserIds.Add(oldUserId);
                }
                oldUserId = "";
            }
            AddFocusedUserToChanged();
            SetChanged();
        }

        /// <summary>
        /// Records the user's current id, if not empty and not already recorded, so it can be
        /// matched later even after the id changes.
        /// </summary>
        internal void ChangeUserID(User user)
        {
            string id = user.Id;
            if (id != null && id != string.Empty && !changedUserIds.Contains(id))
            {
                changedUserIds.Add(id);
            }
        }

        /// <summary>
        /// Always reads the focused row of the master view, because that row owns the warehouse or
        /// field being edited in a detail level.
        /// </summary>
        void AddFocusedUserToChanged()
        {
            if (this.usersView.FocusedRowHandle >= 0)
            {
                User user = this.usersView.GetRow(this.usersView.FocusedRowHandle) as User;
                if (user != null && !changedUsers.Contains(user))
                {
                    changedUsers.Add(user);
                }
            }
        }

        /// <summary>
        /// Clears all change tracking and the filtered flag. TrimEnd removes every trailing '*' and
        /// space, so "List of users *" becomes "List of users".
        /// </summary>
        void SetUnchanged()
        {
            searchFiltered = false;
            changed = false;
            removedUsers.Clear();
            changedUserIds.Clear();
            changedUsers.Clear();
            Text = Text.TrimEnd(new char[] { '*', ' ' });
            if (saveButtonItem.Visibility != DevExpress.XtraBars.BarItemVisibility.Never)
            {
                saveButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// Removes the focused row of whichever view has focus, by setting its row handle to -1.
        /// </summary>
        void ResetFocus()
        {
            GridView gridView = gridControl.FocusedView as GridView;
            if (gridView != null)
            {
                gridView.FocusedRowHandle = -1;
            }
        }

        /// <summary>
        /// Collects changed users that have no warehouse. If there are any, the grid is rebound to
        /// just those users with matching search text, a message is shown and false is returned,
        /// which stops Save.
        /// </summary>
        bool ChecUsers()
        {
            UserCollection wslUsers = new UserCollection();
            foreach (User user in changedUsers)
            {
                if (user.WarehouseIds.Count == 0)
                {
                    wslUsers.Add(user);
                }
            }
            if (wslUsers.Count > 0)
            {
                SetUsers(wslUsers);
                searchPanel.SetSearchText(MultiLang.TR.Translate("BLJSTw-2158", "empty warehouses"));
                string st = MultiLang.TR.Translate("BLJSVg-2159", "Lock up warehouses for users\r\nTo get a complete list of users\r\n, clear the search bar and press ENTER!");
                MessageBox.Show(st);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves only when there are changes and every changed user has a warehouse. If the host
        /// save returns false, the changed flag stays set, and OnClosing uses that to keep the form
        /// open.
        /// </summary>
        private void Save()
        {
            ResetFocus();
            if (changed)
            {
                if (!ChecUsers())
                {
                    return;
                }
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    if (envHost.SaveUsersAndGroups())
                    {
                        SetUnchanged();
                    }
                }
                catch (Exception exc)
                {
                    Alnotor.Log.Write(exc);
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(
                        string.Format(MultiLang.TR.Translate("BLJY-A-2242", "Failed to save users. Error: {0}."), (exc.Message + "\r\n" + exc.StackTrace)), captionMessage , MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                this.Cursor = Cursors.Default;
            }           
        }

        /// <summary>
        /// Asks before discarding changes, then reloads the host's list and focuses the first row.
        /// The changed flag is not reset here.
        /// </summary>
        public void RefreshUsers()
        {
            ResetFocus();
            if (changed)
            {
                DialogResult result = MessageBox.Show(this, MultiLang.TR.Translate("BLIY6g-1847", "The changes will be lost. Update?"), captionMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (result == DialogResult.No)
                    return;
            }
            RestoreUsers();
            usersView.FocusedRowHandle = 0;
        }

        private void saveButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Save();
        }

        private void refreshButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            RefreshUsers();
        }


        public GridView ActiveView
        {
            get
            {
                return gridControl.FocusedView as GridView;
            }
        }

        /// <summary>
        /// Moving the focus in any view other than the expanded detail forgets that detail, and the
        /// toolbar then follows the view that raised the event.
        /// </summary>
        private void usersView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (sender != expandedView)
            {
                expandedView = null;
                GridView gridView = sender as GridView;
                OnExpandedViewChanged(gridView);
            }
        }

        private void OnExpandedViewChanged(GridView gridView)
        {
            UpdateButtons(gridView);
        }

        /// <summary>
        /// Sets the Add button to the given view and fills its drop-down with that view and each of
        /// its parent views, so a record can be added at any level. For a fields level under a
        /// warehouses level this lists "Fields", "Warehouses" and "user". Remove follows the grid's
        /// focused view and is disabled when that view has no rows.
        /// </summary>
        void UpdateButtons(GridView gridView)
        {
            #region Pack
            if (gridView == null)
            {
                addButtonItem.Enabled = false;
            }
            else
            {
                addButtonItem.Enabled = true;
                addButtonItem.Hint = addButtonItem.Caption = string.Format(MultiLang.TR.Translate("BLIVzw-1756", "Add {0}"), gridView.ViewCaption);
                addButtonItem.Tag = gridView;
                try
                {
                    addPopupMenu.ClearLinks();
                    for (GridView parent = gridView; parent != null;)
                    {
                        DevExpress.XtraBars.BarButtonItem item = new DevExpress.XtraBars.BarButtonItem(barManager1, parent.ViewCaption);
                        item.Tag = parent;
                        item.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(item_ItemClick);
                        addPopupMenu.AddItem(item);
                        parent = parent.ParentView as GridView;
                        if (parent == null)
                            break;
                    }
                }
                catch
                {
                }
            }
            #endregion
            #region Remove
            if (ActiveView == null)
            {
                removeButtonItem.Enabled = false;
            }
            else
            {
                removeButtonItem.Hint = removeButtonItem.Caption = string.Format(MultiLang.TR.Translate("BLIWAA-1758", "Delete {0}"), ActiveView.ViewCaption);
                removeButtonItem.Enabled = ActiveView.RowCount != 0;
            }
            #endregion
        }

        /// <summary>
        /// Switches the Add button to the level picked from the drop-down, without adding anything
        /// yet.
        /// </summary>
        void item_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            GridView gv = e.Item.Tag as GridView;
            if (gv != null)
            {
                addButtonItem.Hint = addButtonItem.Caption = string.Format(MultiLang.TR.Translate("BLIVzw-1756", "Add {0}"), gv.ViewCaption);
                addButtonItem.Tag = gv;
            }
        }

        /// <summary>
        /// Last view that received focus in the grid, usually an expanded detail level. AddRecord()
        /// prefers it as the target.
        /// </summary>
        GridView expandedView;
        private void gridControl_FocusedViewChanged(object sender, DevExpress.XtraGrid.ViewFocusEventArgs e)
        {
            expandedView = e.View as GridView;
            OnExpandedViewChanged(expandedView);
        }

        /// <summary>
        /// Enter in the grid closes the form with OK, which makes OnClosing save any pending
        /// changes.
        /// </summary>
        private void gridControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Looks up a warehouse name by id. Returns false, with a null name, when the id is empty
        /// or no warehouse has it.
        /// </summary>
        bool FormatWarehouse(string whsId, out string whsName)
        {
            whsName = null;
            if (whsId == null || whsId == string.Empty)
                return false;
            Alnotor.Warehouse.Warehouse whs = envr.Warehouses.FindById(whsId);
            if (whs == null)
            {
                return false;
            }
            whsName = whs.Name;
            return true;
        }

        public void ShowError(string error)
        {
            MessageBox.Show(error, captionMessage, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Treats null, empty and a single space as no password.
        /// </summary>
        bool IsEmptyPassword(string str)
        {
            return string.IsNullOrEmpty(str) || str == " ";
        }

        internal bool ValidateBarcode(bool isNew, string password, string barcode)
        {
            // '&' binds tighter than '?:', so the condition is (BarcodeLogin & isNew). With
            // barcode login and a new user, a password or barcode is required once any user
            // exists. Otherwise it is required only with more than one user. For example, editing
            // when only one user exists allows both to be empty.
            bool uc = envr.BarcodeLogin & isNew ? users.Count > 0 : users.Count > 1;
            if (uc && IsEmptyPassword(password) && IsEmptyPassword(barcode))
            {
                ShowError(MultiLang.TR.Translate("BLJZBA-2243", "The barcode should not be empty!"));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks one property change made in the user dialog and shows the first problem found.
        /// Returns false to reject the change, and any property it does not handle is accepted.
        /// </summary>
        internal bool Validate(User User, string propertyName, object newValue, object oldValue)
        {
            if (propertyName == "Id")
            {
                string newId = newValue as string;
                if (string.IsNullOrEmpty(newId))
                {
                    ShowError(MultiLang.TR.Translate("BLJZBw-2244", "The user ID must not be empty!"));
                    return false;
                }
                // Ids and names are checked against origCollection, the full list, even while a
                // search is active.
                User findUser = origCollection.FindById(newId);
                if (findUser != null && findUser != User)
                {
                    ShowError(MultiLang.TR.Translate("BLJZCA-2245", "The user ID must be unique!"));
                    return false;
                }
            }
            else if (propertyName == "Name")
            {
                var newName = newValue as string;
                if (newName == null || newName == String.Empty)
                {
                    ShowError(MultiLang.TR.Translate("BLJZCg-2246", "The username must not be empty!"));
                    return false;
                }
                User findUser = origCollection.FindByName(newName);
                if (findUser != null && findUser != User)
                {
                    ShowError(MultiLang.TR.Translate("BLJZCw-2247", "The username must be unique!"));
                    return false;
                }
            }
            else if (propertyName == "Barcode")
            {
                string newBarcode = newValue as string;
                if (!string.IsNullOrEmpty(newBarcode))
                {
                    // Unlike Id and Name, barcodes are looked up in the shown collection, trying
                    // the raw value, then its MD5 hash string, then its MD5 digest string.
                    User findUser = users.FindByBarcodeOnly(newBarcode);
                    if (findUser == null)
                        findUser = users.FindByBarcodeOnly(MD5.ComputeMD5HashFromString(newBarcode));
                    if (findUser == null)
                        findUser = users.FindByBarcodeOnly(MD5.Digest(newBarcode).ToString());

                    if (findUser != null && findUser != User)
                    {
                        ShowError(MultiLang.TR.Translate("BLJZDg-2248", "The user's password must be unique!"));
                        return false;
                    }
                }
            }
            else if (propertyName == "Warehouses")
            {
                // Checks the user's current warehouse ids and ignores newValue, so at least one
                // warehouse must already be assigned.
                if (User.WarehouseIds.Count == 0)
                {
                    ShowError(MultiLang.TR.Translate("BLI2NQ-1956", "The user must have at least one warehouse!"));
                    return false;
                }
            }

            return true;
        }


        #region Ð“Ñ€ÑƒÐ¿Ð¿Ð° packing

	    /// <summary>
	    /// Wraps a Packing so a list control displays its name. ToString returns an empty string
	    /// when the name is null.
	    /// </summary>
	    internal class PackingListItem
        {
            private Packing pack;

            public PackingListItem(Packing pack)
            {
                this.pack = pack;
            }

            public Packing Pack
            {
                get
                {
                    return pack;
                }
            }

            public override string ToString()
            {
                if (pack.Name == null)
                    return String.Empty;
                return
                    String.Format("{0}",
                        pack.Name
                        );
            }
        }

        #endregion Ð“Ñ€ÑƒÐ¿Ð¿Ð° packing
    }
}
