/*
 * Shows the authorization's user groups in a DevExpress grid and lets the user search, sort, open,
 * add and delete them. Groups are opened or created in a modal NewGroupForm, and each add or
 * delete is saved at once through the environment host. origCollection holds the full list read
 * from Authorization.Groups, while userGroups is what the grid shows: the same object after a
 * reload, or a new copy after a search or a header-click sort. A changed flag, with changedUsers
 * and removedUsers, tracks unsaved edits, which Save sends to the host, including when the form
 * closes. Only the public constructor taking an EnvironmentHost sets up the host and environment
 * and loads the list.
 */
using System;
using MultiLang;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;


namespace Alnotor.Warehouse.Design
{
	using Warehouse = Alnotor.Warehouse;

	/// <summary>
	/// Форма редактирования списка групп пользователей
	/// </summary>
	internal class UserGroupsForm : Form, ITabForm
	{
		/// <summary>
		/// Wraps a Packing for a list control; the text a list displays comes from ToString.
		/// </summary>
		internal class PackingListItem
		{
			private Warehouse.Packing pack;
			public PackingListItem(Warehouse.Packing pack)
			{
				this.pack = pack;
			}

			public Warehouse.Packing Pack
			{
				get { return pack; }
			}

			/// <summary>
			/// A null Name becomes an empty string, so a list control never gets null text for an
			/// item.
			/// </summary>
			public override string ToString()
			{
				if (pack.Name == null)
					return string.Empty;
				return pack.Name;
			}
		}


		private DevExpress.XtraGrid.GridControl gridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView usersView;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private GridColumn batchModeColumn;
		private GridColumn autorunDocumentTypeNameColumn;
		private GridColumn idColumn;
		private GridColumn nameColumn;
		private GridColumn groupRoleColumn;
		private DevExpress.XtraGrid.Columns.GridColumn userCountColumn;
		private DevExpress.XtraGrid.Columns.GridColumn OnStartHandlerNameColumn;
		private DevExpress.XtraBars.BarDockControl barDockControlTop;
		private DevExpress.XtraBars.BarManager barManager1;
		private DevExpress.XtraBars.BarDockControl barDockControl1;
		private DevExpress.XtraBars.BarDockControl barDockControlBottom;
		private DevExpress.XtraBars.BarDockControl barDockControlLeft;
		private DevExpress.XtraBars.BarDockControl barDockControlRight;
		private Bar bar1;
		private BarButtonItem addButtonItem;
		private BarButtonItem removeButtonItem;
		private BarButtonItem removeAllButtonItem;
		private GridColumn OnFinishHandlerNameColumn;
		private BarButtonItem saveButtonItem;
		private BarButtonItem refreshButtonItem;
		private PopupMenu addPopupMenu;
		private GridView fieldsGridView;
		private GridColumn fieldNameColumn;
		private GridColumn fieldValueColumn;
		private GridView warehousesGridView;
		private SearchPanel searchPanel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;

		/// <summary>
		/// Full group list from the last RestoreUserGroups. Search, role search, Id checks in the
		/// grid editor and Validate all run against it. RemoveUserGroup and AddUserGroup compare it
		/// by reference with userGroups to see whether the grid shows a copy.
		/// </summary>
		private Warehouse.UserGroupCollection origCollection;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Groups touched since the last save. AddFocusedUserToChanged adds to it, Save passes it
		/// to SetUpdateUserGroups, and SetUnchanged empties it.
		/// </summary>
		private Warehouse.UserGroupCollection changedUsers = new Warehouse.UserGroupCollection();
		/// <summary>
		/// Group ids collected by ChangeUserID and usersView_CellValueChanged, kept without
		/// duplicates and cleared by SetUnchanged.
		/// </summary>
		internal Warehouse.StringCollection changedUserIds = new Warehouse.StringCollection();
		private string captionMessage = TR.Translate("BLIWTQ-1779", "ZalvaVik - Control Panel");

		/// <summary>
		/// Static, so every form instance shares it; each constructor call rewrites the same three
		/// entries with the current translations. The display text and the role sort read it with
		/// the indexer, so every group shown needs one of these three roles, while the search code
		/// checks ContainsKey first.
		/// </summary>
		static Dictionary<Security.RoleUserGroup, string> roleToAlias = new Dictionary<Security.RoleUserGroup, string>();

		/// <summary>
		/// Shared setup that the public constructor runs first through : this(), so the controls
		/// exist before the host is stored and groups are loaded.
		/// </summary>
		private UserGroupsForm()
		{
			roleToAlias[Security.RoleUserGroup.MobileDeviceUser] = TR.Translate("BLIyzg-1884", "Mobile user");
			roleToAlias[Security.RoleUserGroup.DataExchange] = TR.Translate("BLIyzQ-1883", "External connection");
			roleToAlias[Security.RoleUserGroup.Administrator] = TR.Translate("BLIyyw-1882", "Administrator");

			InitializeComponent();

			var iconStream = typeof(EditorMainForm).Assembly.GetManifestResourceStream("Alnotor.Warehouse.Com.Design.Icons.iconAdmin.ico");
			Icon = new Icon(iconStream);

			// Built-in sorting is off for these columns; UsersView_MouseDown sorts instead by
			// rebinding the grid to a reordered copy of the list.
			nameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			autorunDocumentTypeNameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			batchModeColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			OnFinishHandlerNameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			OnStartHandlerNameColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			groupRoleColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			idColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
		}

		private void SetExtProps(Warehouse.UserGroupCollection users)
		{
		}

		/// <summary>
		/// Прочитать список групп пользователей из клиентского хоста
		/// </summary>
		public void RestoreUserGroups()
		{
			// Binds the grid straight to Authorization.Groups, so origCollection and userGroups
			// become the same object, then clears the search state. The constructor, the refresh
			// button and an emptied or cleared search all reload this way.
			var groups = Authorization.Groups;
			origCollection = groups;
			SetUserGroups(groups);
			searchFiltered = false;
			searchPanel.Clear();
		}

		private void SetWindowText()
		{
			// Builds the caption with a trailing " *" while changes are unsaved; SetChanged and
			// SetUnchanged later add or trim that same marker on Text directly.
			var caption = TR.Translate("BLIy0g-1885", "List of user groups");
			if (changed)
				caption += " *";
			this.Text = caption;
		}

		/// <summary>
		/// Конструктор
		/// </summary>
		public UserGroupsForm(EnvironmentHost envHost)
			: this()
		{
			// Order matters: the host and the linked environment must be set before loading,
			// because envr is used later by AddRecord and FormatWarehouse.
			this.envHost = envHost;

			this.connector = envHost.Connector;
			this.envr = envHost.LinkEnvironmentWhereChanged();

			RestoreUserGroups();
			SetWindowText();
			searchPanel.SetGridView(this.usersView);
			// The user-count column has no bound field (its text comes from
			// usersView_CustomColumnDisplayText), so it is taken out of the search panel's
			// columns.
			searchPanel.RemoveSearchColumnName("userCountColumn");
		}

		/// <summary>
		/// Освободить все используюемые ресурсы.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Показывать кнопки OK и Cancel(True) или нет(False)
		/// </summary>		
		public bool ShowButtons
		{
			// Reads only the OK button; the setter keeps both buttons in step.
			get { return this.okButton.Visible; }
			set
			{
				this.okButton.Visible = value;
				this.cancelButton.Visible = value;
			}
		}

		/// <summary>
		/// Scrolling to the focused row happens on the first activation only; later activations
		/// leave the scroll position alone.
		/// </summary>
		private bool activated = false;
		/// <summary>
		/// Per-group user counts keyed by group Id, used only by the count sort; set to null before
		/// each such sort so counts are computed again.
		/// </summary>
		private Dictionary<string, int> usersCountinGroup;
		protected override void OnActivated(EventArgs e)
		{
			if (!activated)
			{
				// A negative handle (no focused row) is skipped.
				if (usersView.FocusedRowHandle >= 0)
					usersView.MakeRowVisible(usersView.FocusedRowHandle, true);

				activated = true;
			}
			base.OnActivated(e);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Обязательный метод для поддержки конструктора - не изменяйте
		/// содержимое данного метода при помощи редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
			var userGroupRepository = new DevExpress.XtraGrid.GridLevelNode();
			var containerRepository = new DevExpress.XtraGrid.GridLevelNode();
			var userGroupNodeRepository = new DevExpress.XtraGrid.GridLevelNode();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProductsForm));
			this.gridControl = new DevExpress.XtraGrid.GridControl();
			this.fieldsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.fieldNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.fieldValueColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.usersView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.batchModeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.autorunDocumentTypeNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.idColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.groupRoleColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.userCountColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.OnFinishHandlerNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.OnStartHandlerNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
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
			// 
			// gridControl.EmbeddedNavigator
			// 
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
			
			userGroupRepository.LevelTemplate = this.warehousesGridView;
			userGroupRepository.RelationName = "Packing";

			containerRepository.LevelTemplate = this.fieldsGridView;
			containerRepository.RelationName = "Fields";
			userGroupRepository.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            containerRepository});
			userGroupRepository.RelationName = "Packing";

			userGroupNodeRepository.LevelTemplate = this.fieldsGridView;
			userGroupNodeRepository.RelationName = "Fields";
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
			this.gridControl.KeyDown += new KeyEventHandler(gridControl_KeyDown);
			
			// 
			// fieldsGridView
			// 
			this.fieldsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.fieldNameColumn,
            this.fieldValueColumn});
			this.fieldsGridView.GridControl = this.gridControl;
			this.fieldsGridView.Name = "fieldsGridView";
			this.fieldsGridView.NewItemRowText = TR.Translate("BLIKeQ-1558", "field");
			this.fieldsGridView.OptionsMenu.EnableColumnMenu = false;
			this.fieldsGridView.OptionsMenu.EnableFooterMenu = false;
			this.fieldsGridView.OptionsView.ShowGroupPanel = false;
			this.fieldsGridView.ViewCaption = TR.Translate("BLIKeQ-1559", "Fields");
			
			// 
			// fieldNameColumn
			// 
			this.fieldNameColumn.Caption = TR.Translate("BLIKeQ-1560", "Field");
			this.fieldNameColumn.FieldName = "FieldName";
			this.fieldNameColumn.Name = "fieldNameColumn";
			this.fieldNameColumn.OptionsFilter.AllowAutoFilter = false;
			this.fieldNameColumn.OptionsFilter.AllowFilter = false;
			this.fieldNameColumn.Visible = true;
			this.fieldNameColumn.VisibleIndex = 0;
			// 
			// fieldValueColumn
			// 
			this.fieldValueColumn.Caption = TR.Translate("BLIKbQ-1420", "Value");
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
			this.warehousesGridView.ViewCaption = TR.Translate("BLIKew-1576", "Warehouses");
			this.warehousesGridView.NewItemRowText = TR.Translate("BLIKfg-1698", "warehouse");

			this.warehousesGridView.GridControl = this.gridControl;
			this.warehousesGridView.OptionsMenu.EnableColumnMenu = false;
			this.warehousesGridView.OptionsMenu.EnableFooterMenu = false;
			this.warehousesGridView.OptionsView.ShowGroupPanel = false;
			this.warehousesGridView.OptionsDetail.AllowExpandEmptyDetails = true;

			this.autorunDocumentTypeNameColumn.Caption = TR.Translate("BLIKfg-1706", "Autorun");
			this.autorunDocumentTypeNameColumn.FieldName = "AutorunDocumentTypeName";
			this.autorunDocumentTypeNameColumn.Name = "autorunDocumentTypeNameColumn";
			this.autorunDocumentTypeNameColumn.OptionsFilter.AllowAutoFilter = false;
			this.autorunDocumentTypeNameColumn.OptionsFilter.AllowFilter = false;
			this.autorunDocumentTypeNameColumn.Visible = true;
			this.autorunDocumentTypeNameColumn.VisibleIndex = 3;
			this.autorunDocumentTypeNameColumn.OptionsColumn.ReadOnly = true;

			// 
			// usersView
			// 
			this.usersView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.idColumn,
            this.nameColumn,
            this.groupRoleColumn,
            this.userCountColumn});
			this.usersView.GridControl = this.gridControl;
			this.usersView.Name = "usersView";
			this.usersView.OptionsNavigation.AutoFocusNewRow = true;
			this.usersView.OptionsView.ShowGroupPanel = false;
			this.usersView.ViewCaption = TR.Translate("BLIKfg-1699", "group");
			this.usersView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.usersView_CustomColumnDisplayText);
			this.usersView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.userView_RowCellStyle);
			this.usersView.OptionsDetail.AllowExpandEmptyDetails = true;

			this.usersView.KeyPress += new KeyPressEventHandler(UsersView_KeyPress);
			this.usersView.DoubleClick += new EventHandler(UsersView_DoubleClick);
			this.usersView.MasterRowEmpty += new DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventHandler(UsersView_MasterRowEmpty);
			this.usersView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(UsersView_ValidatingEditor);
			this.usersView.MouseDown += new MouseEventHandler(UsersView_MouseDown);
			this.usersView.OptionsBehavior.Editable = false;
			// 
			// batchModeColumn
			// 
			this.batchModeColumn.Caption = TR.Translate("BLIKfg-1704", "Auth. work");
			this.batchModeColumn.FieldName = "BatchMode";
			this.batchModeColumn.Name = "batchModeColumn";
			this.batchModeColumn.OptionsFilter.AllowAutoFilter = false;
			this.batchModeColumn.OptionsFilter.AllowFilter = false;
			this.batchModeColumn.Visible = true;
			this.batchModeColumn.VisibleIndex = 2;
			this.batchModeColumn.OptionsColumn.ReadOnly = true;
			this.batchModeColumn.OptionsColumn.FixedWidth = true;
			// 
			// idColumn
			// 
			this.idColumn.Caption = TR.Translate("BLIKfg-1700", "Id");
			this.idColumn.FieldName = "Id";
			this.idColumn.Name = "idColumn";
			this.idColumn.OptionsFilter.AllowAutoFilter = false;
			this.idColumn.OptionsFilter.AllowFilter = false;
			this.idColumn.Visible = true;
			this.idColumn.VisibleIndex = 0;
			this.idColumn.OptionsColumn.ReadOnly = true;
			this.idColumn.OptionsColumn.FixedWidth = true;
			// 
			// nameColumn
			// 
			this.nameColumn.Caption = TR.Translate("BLIKXw-672", "Name");
			this.nameColumn.FieldName = "Name";
			this.nameColumn.Name = "nameColumn";
			this.nameColumn.OptionsFilter.AllowAutoFilter = false;
			this.nameColumn.OptionsFilter.AllowFilter = false;
			this.nameColumn.Visible = true;
			this.nameColumn.VisibleIndex = 1;
			this.nameColumn.OptionsColumn.ReadOnly = true;
			this.nameColumn.OptionsColumn.FixedWidth = true;
			// 
			// groupRoleColumn
			// 
			this.groupRoleColumn.Caption = TR.Translate("BLIKfg-1701", "Role");
			this.groupRoleColumn.Name = "groupRoleColumn";
			this.groupRoleColumn.OptionsFilter.AllowAutoFilter = false;
			this.groupRoleColumn.OptionsFilter.AllowFilter = false;
			this.groupRoleColumn.Visible = true;
			this.groupRoleColumn.VisibleIndex = 2;
			// 
			// userCountColumn
			// 
			this.userCountColumn.Caption = TR.Translate("BLIKfg-1702", "Users");
			this.userCountColumn.Name = "userCountColumn";
			this.userCountColumn.OptionsFilter.AllowAutoFilter = false;
			this.userCountColumn.OptionsFilter.AllowFilter = false;
			this.userCountColumn.Visible = true;
			this.userCountColumn.VisibleIndex = 3;
			this.userCountColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			
			// 
			// OnFinishHandlerNameColumn
			// 
			this.OnFinishHandlerNameColumn.Caption = TR.Translate("BLIKfg-1708", "Finish");
			this.OnFinishHandlerNameColumn.FieldName = "OnFinishHandlerName";
			this.OnFinishHandlerNameColumn.Name = "OnFinishHandlerNameColumn";
			this.OnFinishHandlerNameColumn.OptionsFilter.AllowAutoFilter = false;
			this.OnFinishHandlerNameColumn.OptionsFilter.AllowFilter = false;
			this.OnFinishHandlerNameColumn.Visible = true;
			this.OnFinishHandlerNameColumn.VisibleIndex = 5;
			this.OnFinishHandlerNameColumn.OptionsColumn.ReadOnly = true;
			// 
			// OnStartHandlerNameColumn
			// 
			this.OnStartHandlerNameColumn.Caption = TR.Translate("BLIKfg-1710", "Start");
			this.OnStartHandlerNameColumn.FieldName = "OnStartHandlerName";
			this.OnStartHandlerNameColumn.Name = "OnStartHandlerNameColumn";
			this.OnStartHandlerNameColumn.OptionsFilter.AllowAutoFilter = false;
			this.OnStartHandlerNameColumn.OptionsFilter.AllowFilter = false;
			this.OnStartHandlerNameColumn.Visible = true;
			this.OnStartHandlerNameColumn.VisibleIndex = 4;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(659, 227);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 24);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = TR.Translate("BLIKZA-1349", "Cancel");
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
			this.saveButtonItem.Caption = TR.Translate("BLIKaw-1399", "Save");
			this.saveButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("saveButtonItem.Glyph")));
			this.saveButtonItem.Hint = TR.Translate("BLIKaw-1399", "Save");
			this.saveButtonItem.Id = 2;
			this.saveButtonItem.Name = "saveButtonItem";
			this.saveButtonItem.ItemClick += new ItemClickEventHandler(this.saveButtonItem_ItemClick);
			this.saveButtonItem.Visibility = BarItemVisibility.Never;
			// 
			// refreshButtonItem
			// 
			this.refreshButtonItem.Caption = TR.Translate("BLIKaA-1384", "Update");
			this.refreshButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("refreshButtonItem.Glyph")));
			this.refreshButtonItem.Hint = TR.Translate("BLIKaA-1384", "Update");
			this.refreshButtonItem.Id = 3;
			this.refreshButtonItem.Name = "refreshButtonItem";
			this.refreshButtonItem.ItemClick += new ItemClickEventHandler(this.refreshButtonItem_ItemClick);
			// 
			// addButtonItem
			// 
			this.addButtonItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Default;
			this.addButtonItem.Caption = TR.Translate("BLIKZg-1367", "Add");
			this.addButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("addButtonItem.Glyph")));
			this.addButtonItem.Hint = TR.Translate("BLIKZg-1367", "Add");
			this.addButtonItem.Id = 0;
			this.addButtonItem.Name = "addButtonItem";
			this.addButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.addButtonItem.ItemClick += new ItemClickEventHandler(this.addButtonItem_ItemClick);
			// 
			// addPopupMenu
			// 
			this.addPopupMenu.Manager = this.barManager1;
			this.addPopupMenu.Name = "addPopupMenu";
			// 
			// removeButtonItem
			// 
			this.removeButtonItem.Caption = TR.Translate("BLIKZg-1368", "Remove");
			this.removeButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
			this.removeButtonItem.Hint = TR.Translate("BLIKZg-1368", "Remove");
			this.removeButtonItem.Id = 1;
			this.removeButtonItem.Name = "removeButtonItem";
			this.removeButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.removeButtonItem.ItemClick += new ItemClickEventHandler(this.removeButtonItem_ItemClick);
			// 
			// removeAllButtonItem
			// 
			this.removeAllButtonItem.Caption = TR.Translate("BLIKfw-1711", "Clear the list of groups");
			this.removeAllButtonItem.Glyph = ((System.Drawing.Image)(resources.GetObject("removeButtonItem.Glyph")));
			this.removeAllButtonItem.Hint = TR.Translate("BLIKeQ-1564", "Delete the entire item");
			this.removeAllButtonItem.Id = 2;
			this.removeAllButtonItem.Name = "removeAllButtonItem";
			this.removeAllButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.removeAllButtonItem.ItemClick += new ItemClickEventHandler(this.removeAllButtonItem_ItemClick);
			// 
			// searchPanel
			// 
			this.searchPanel.BackColor = System.Drawing.SystemColors.HighlightText;
			this.searchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.searchPanel.Location = new System.Drawing.Point(0, 0);
			this.searchPanel.Name = "searchPanel";
			this.searchPanel.Size = new System.Drawing.Size(751, 23);
			this.searchPanel.TabIndex = 5;
			this.searchPanel.OnSearch += new System.EventHandler(SearchPanel_OnSearch);
			this.searchPanel.ClearFilter += this.SearchPanel_ClearFilter;

			this.searchPanel.SearchInGrid = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(searchPanel);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(751, 23);
			this.panel1.TabIndex = 6;
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); 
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
			this.CancelButton = cancelButton;
			this.ClientSize = new System.Drawing.Size(751, 257);
			
			this.Controls.Add(this.barDockControlTop);			
			this.Controls.Add(panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(okButton);
			this.Controls.Add(cancelButton);
			this.Controls.Add(this.barDockControlLeft);
			this.Controls.Add(this.barDockControlRight);
			this.Controls.Add(this.barDockControlBottom);
			this.Controls.Add(this.barDockControl1);
			this.Name = "UsersForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = TR.Translate("BLIKXw-943", "User");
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
		#endregion

		internal EnvironmentHost envHost;
		private Warehouse.StorageConnector connector;
		private Alnotor.Warehouse.Environment envr;
		/// <summary>
		/// -1 means the group is not cached yet, and a real count is never negative. For a group
		/// with three users, the first call scans Authorization.Users, stores 3 under the group's
		/// Id and returns it; later calls return 3 without scanning. A null cache is created empty
		/// here, so the first call always counts.
		/// </summary>
		private int GetUsersCount(Warehouse.UserGroup userGroup)
		{
			int result = -1;
			if (usersCountinGroup == null)
				usersCountinGroup = new Dictionary<string, int>();
			else if (usersCountinGroup.ContainsKey(userGroup.Id))
				result = usersCountinGroup[userGroup.Id];

			if (result == -1)
			{
				result = Authorization.Users.OfType<Warehouse.User>().Where(u => u.GroupId == userGroup.Id).Count();
				usersCountinGroup[userGroup.Id] = result;
			}

			return result;
		}

		/// <summary>
		/// A header click sorts ascending by rebuilding the displayed list; clicking again does not
		/// reverse the order. Only Id, Name, user count and role are handled; any other column
		/// leaves ordered null, and SetUserGroupEnumerable then does nothing. The OrderBy is lazy
		/// and runs when SetUserGroupEnumerable copies it into a new collection.
		/// </summary>
		private void UsersView_MouseDown(object sender, MouseEventArgs e)
		{
			var view = sender as GridView;
			var hitInfo = view.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));
			
			if (hitInfo.InColumn)
			{
				IEnumerable<UserGroup> ordered = null;
				switch (hitInfo.Column.FieldName)
				{
						// Clears any grid sort marker on the Id column so the grid keeps the order
						// of the new data source.
						case "Id":
							if (hitInfo.Column.SortOrder != DevExpress.Data.ColumnSortOrder.None)
								hitInfo.Column.SortOrder = DevExpress.Data.ColumnSortOrder.None;
							ordered = userGroups.OfType<UserGroup>().OrderBy(u => u.Id);
							break;
						case "Name":
							ordered = userGroups.OfType<UserGroup>().OrderBy(u => u.Name);
							break;
						default:
							if (hitInfo.Column.Name == "userCountColumn")
							{
								// Dropping the cache makes the sort count users from the current
								// Authorization.Users.
								usersCountinGroup = null;
								ordered = userGroups.OfType<UserGroup>().OrderBy(u => GetUsersCount(u));
							}
							else if (hitInfo.Column.Name == "groupRoleColumn")
								ordered = userGroups.OfType<UserGroup>().OrderBy(u => roleToAlias[u.Role]);
							break;
				}
				SetUserGroupEnumerable(ordered);
				
			}
		}

		/// <summary>
		/// Opens the focused group in the modal group form. The as cast gives null when the row is
		/// not a UserGroup, and InitForm then receives null, the same call AddRecord uses for a new
		/// group.
		/// </summary>
		private void UsersView_DoubleClick(object sender, EventArgs e)
		{
			var view = sender as GridView;
            if (view == null)
            {
                return;
            }
            
			UserGroup user = view.GetRow(view.FocusedRowHandle) as UserGroup;
			InitForm(user);
		}

		private void UsersView_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only Enter ('\r') opens the focused group; every other key is ignored here.
			if (e.KeyChar != '\r')
				return;

			var view = sender as GridView;
            if (view == null)
            {
                return;
            }
            
			UserGroup user = view.GetRow(view.FocusedRowHandle) as UserGroup;
			InitForm(user);
		}

		/// <summary>
		/// Builds the group form with this form passed in, fills it and shows it modally. If
		/// filling throws, the exception is dropped, the dialog is not shown and null is returned;
		/// otherwise the form is returned after it closes.
		/// </summary>
		private Control InitForm(UserGroup group)
		{
			NewGroupForm userFrm = new NewGroupForm(group, this);
			userFrm.ShowControlButtons = true;
			try
			{
				FillForm(userFrm);
			}
			catch
			{
				userFrm = null;
				return userFrm;
			}
			userFrm.ShowDialog();
			return userFrm;
		}

		/// <summary>
		/// The dialog gets the linked environment, the authorization and the host (as both
		/// EnvironmentHost and DesignHost) before its own FillForm runs.
		/// </summary>
		private void FillForm(NewGroupForm userFrm)
		{
			userFrm.Environment = envHost.LinkEnvironmentWhereChanged();
			userFrm.Authorization = envHost.Authorization;
			userFrm.EnvironmentHost = envHost;
			userFrm.DesignHost = envHost;
			userFrm.FillForm();
		}

		/// <summary>
		/// Edits of the Id cell are rejected when the new value is empty, or when another group in
		/// origCollection already has it; re-entering the group's own Id passes, because the match
		/// is the same object.
		/// </summary>
		private void UsersView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
		{
			var view = sender as GridView;
            if (view == null)
            {
                return;
            }
            
			string value = e.Value as string;
			UserGroup group = view.GetRow(view.FocusedRowHandle) as UserGroup;
			string fieldName = view.FocusedColumn.FieldName;
			if (fieldName == "Id")
			{
				string oldValue = group.Id;
				string newValue = value;
				if (string.IsNullOrEmpty(newValue))
				{
					e.ErrorText = TR.Translate("BLI-SA-2076", "The ID must not be empty!");
					e.Valid = false;
				}
				else
				{
					var finded = origCollection.FindById(newValue);
					if ((finded != null) && (finded != group))
					{
						e.ErrorText = TR.Translate("BLI-SQ-2077", "The ID must be unique!");
						e.Valid = false;
					}
				}
			}
			else if (fieldName == "Name")
			{
				string oldValue = group.Name;
				string newValue = value;
				if (newValue == null || newValue == string.Empty)
				{
					e.ErrorText = TR.Translate("BLI2UA-1959", "The name should not be empty!");
					e.Valid = false;
				}
				else
				{
					var finded = origCollection.FindById(newValue);
					if ((finded != null) && (finded != group))
					{
						e.ErrorText = TR.Translate("BLI-SQ-2077", "The ID must be unique!");
						e.Valid = false;
					}
				}
			}
		}

		/// <summary>
		/// Each group row reports detail data, so it always shows an expand button; together with
		/// AllowExpandEmptyDetails empty details can still be opened.
		/// </summary>
		private void UsersView_MasterRowEmpty(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowEmptyEventArgs e)
		{
			e.IsEmpty = false;
		}

		/// <summary>
		/// Lazily yields groups whose translated role alias contains the text, ignoring case under
		/// the current culture; for example "admin" matches groups whose role alias is
		/// "Administrator".
		/// </summary>
		private IEnumerable<Warehouse.UserGroup> FindRoles(string searchValue)
		{
			foreach (Warehouse.UserGroup group in origCollection.Cast<Warehouse.UserGroup>())
			{
				if (roleToAlias.ContainsKey(group.Role) &&
					roleToAlias[group.Role].Contains(searchValue, StringComparison.CurrentCultureIgnoreCase))
					yield return group;
			}
		}

		/// <summary>
		/// A null sequence is ignored. Otherwise the result is copied into a new collection, so the
		/// grid no longer shows origCollection itself; focus is cleared before rebinding, the list
		/// is flagged as filtered, and the buttons are updated for the focused view.
		/// </summary>
		private void SetUserGroupEnumerable(IEnumerable<UserGroup> resUsers)
		{
			if(resUsers == null)
				return;
			var resColl = new Warehouse.UserGroupCollection();
			resColl.AddRange(resUsers);

			ResetFocus();
			SetUserGroups(resColl);
			searchFiltered = true;
			UpdateButtons(ActiveView);
			gridControl.Focus();
		}

		private void SearchPanel_ClearFilter()
		{			
			RestoreUserGroups();
		}

		/// <summary>
		/// An empty search reloads the full list. Otherwise groups from origCollection are filtered
		/// lazily, so matching runs inside SetUserGroupEnumerable's copy; any exception is caught
		/// and dropped there, before the grid is rebound, so the grid keeps its previous rows.
		/// </summary>
		private void SearchPanel_OnSearch(object sender, EventArgs e)
		{
			var keyValue = searchPanel.SearchValue;
			if (string.IsNullOrEmpty(keyValue.Value))
			{
				RestoreUserGroups();
				return;
			}
			try
			{
				IEnumerable<UserGroup> res = null;
				var searchValue = keyValue.Value;
				res = origCollection.Cast<UserGroup>().Where(u => FindInAllGroups(u, searchValue));
				
				SetUserGroupEnumerable(res);
				searchPanel.SetIsFiltered();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Tries the fields in order (Id, Name, BatchMode as text, autorun document type, start
		/// handler, finish handler, role alias) and returns true on the first match. For example
		/// "mobile" matches a mobile-device group through its English alias "Mobile user".
		/// </summary>
		private bool FindInAllGroups(Warehouse.UserGroup group, string word)
		{
			if (group.Id.ContainsCurrentCultureIgnoreCase(word))
				return true;

			if (group.Name.ContainsCurrentCultureIgnoreCase(word))
				return true;

			if (group.BatchMode.ToString().ContainsCurrentCultureIgnoreCase(word))
				return true;

			if (group.AutorunDocumentTypeName.ContainsCurrentCultureIgnoreCase(word))
				return true;

			if (group.OnStartHandlerName.ContainsCurrentCultureIgnoreCase(word))
				return true;

			if (group.OnFinishHandlerName.ContainsCurrentCultureIgnoreCase(word))
				return true;

			if (roleToAlias.ContainsKey(group.Role) && roleToAlias[ group.Role ].ContainsCurrentCultureIgnoreCase(word))
				return true;

			return false;
		}

		/// <summary>
		/// The prompt appears only when the form is closed with no dialog result set, such as by
		/// the window's close box, and changes are pending. Yes becomes OK and saves, No becomes
		/// Cancel and skips saving, Cancel stops the close. Closing through OK or Enter with
		/// pending changes saves without asking.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			if (this.DialogResult == DialogResult.None
				&& changed)
			{
				var res = MessageBox.Show(this, TR.Translate("BLIYXw-1834", "Save changes?"), captionMessage,
										  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
										  MessageBoxDefaultButton.Button1);
				if (res == DialogResult.Yes)
					this.DialogResult = DialogResult.OK;
				else if (res == DialogResult.No)
					this.DialogResult = DialogResult.Cancel;
				else if (res == DialogResult.Cancel)
					e.Cancel = true;
			}
			if ((this.DialogResult != DialogResult.Cancel) && changed && !e.Cancel)
				Save();
			base.OnClosing(e);
		}

		#region Дополнительные установки

		#region Выбранные пользователи - UserGroups

		/// <summary>
		/// The collection bound to the grid: the same object as origCollection after a reload, a
		/// separate copy after a search or sort.
		/// </summary>
		private Warehouse.UserGroupCollection userGroups;

		/// <summary>
		/// Отображаемый список групп пользователей
		/// </summary>
		public Warehouse.UserGroupCollection UserGroups
		{
			get { return userGroups; }
		}




		/// <summary>
		/// Passed with changedUsers to SetUpdateUserGroups in Save and emptied by SetUnchanged.
		/// </summary>
		private Warehouse.UserGroupCollection removedUsers = new Warehouse.UserGroupCollection();

		/// <summary>
		/// Удалённые группы пользователей
		/// </summary>
		public Warehouse.UserGroupCollection RemovedUsers
		{
			get { return removedUsers; }
		}
		#endregion
		#endregion

		/// <summary>
		/// Переопределение события OnShown
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Padding depends on whether the form is hosted inside another control or shown as its
			// own window.
			if (this.Parent != null)
			{
				panel2.Padding = new Padding(0,0,17,4);
			} else
			{
				panel2.Padding = new Padding(0,5,0,0);
			}
		}

		/// <summary>
		/// Установить список групп пользователей для отображения
		/// </summary>
		public void SetUserGroups(Warehouse.UserGroupCollection userGroups)
		{
			// A null collection throws. Binding an empty list first makes the grid rebind even
			// when the same collection object is passed again, as after
			// removeAllButtonItem_ItemClick clears it in place.
			if (userGroups == null)
				throw new ArgumentNullException("users");
			this.userGroups = userGroups;

			gridControl.BeginUpdate();
			gridControl.DataSource = new List<object>();
			gridControl.DataSource = userGroups;
			gridControl.EndUpdate();
		}

		private bool autoLoad = true;
		/// <summary>
		/// Задать или получить режим автоматической загрузки пользователей 
		/// </summary>
		public bool AutoLoad
		{
			get { return autoLoad; }
			set { autoLoad = value; }
		}

		/// <summary>
		/// Buttons are set for the focused view once the form has loaded, then keyboard focus goes
		/// to the grid.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			UpdateButtons(ActiveView);
			gridControl.Focus();
		}

		/// <summary>
		/// Returns false and removes nothing when any user in Authorization.Users has this group's
		/// Id. If the grid shows a copy, the group is also removed from origCollection here; the
		/// caller removes it from the displayed list. Null returns true.
		/// </summary>
		private bool RemoveUserGroup(UserGroup userGroup)
		{
			if (userGroup != null)
			{
				if (Authorization.Users.OfType<Warehouse.User>().Where(u => u.GroupId == userGroup.Id).Any())
				{
					return false;
				}

				if (!object.ReferenceEquals(origCollection, UserGroups))
					origCollection.Remove(userGroup);
			}
			return true;
		}

		/// <summary>
		/// Deletes the selected rows of the focused view. Each group row in usersView needs its own
		/// confirmation and is refused while users belong to it; rows of other views are deleted
		/// without a prompt. If anything was deleted, the change is saved at once and the buttons
		/// are updated. Any exception is logged and shown.
		/// </summary>
		private void RemoveRecord()
		{
			try
			{
				var focusedView = this.gridControl.FocusedView as GridView;

				if (focusedView != null)
				{
					ResetFocus();
					var rows = focusedView.GetSelectedRows();

					if (rows == null || rows.Length == 0)
						return;


					bool needUpdateView = false;
					foreach (int rowHandle in rows)
					{
						if (object.ReferenceEquals(focusedView, usersView))
						{
							UserGroup userGroup = focusedView.GetRow(rowHandle) as UserGroup;

							// Button2 (Cancel) is the default, so pressing Enter does not delete
							// the group.
							if (MessageBox.Show(
								String.Format(TR.Translate("BLI-Vg-2078", "Delete the {0}user group ?"), userGroup.Name), captionMessage, MessageBoxButtons.OKCancel,
									MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
								continue;
							if (!RemoveUserGroup(userGroup))
							{
								MessageBox.Show(this,
												String.Format(
													TR.Translate("BLI-Vw-2079", "There are users in the group: {0}"),
													userGroup.Name), captionMessage, MessageBoxButtons.OK,
												MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
								continue;
							}
						}

						focusedView.DeleteRow(rowHandle);
						needUpdateView = true;
					}
					if (needUpdateView)
					{
						SaveChanged();

						OnExpandedViewChanged(focusedView);
					}
				}

			}
			catch (Exception ex)
			{
				Log.Write(ex);
				MessageBox.Show(this, string.Format(TR.Translate("BLIYyw-1840", "Error deleting record: {0}"), ex.Message), captionMessage,
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Добавление записи
		/// </summary>
		public void AddRecord()
		{
			// Prefers the view last reported by FocusedViewChanged, which can be an expanded
			// detail view, over the grid's focused view.
			var focusedView = this.gridControl.FocusedView as GridView;
			if (expandedView != null)
				focusedView = expandedView;

			AddRecord(focusedView);
		}

		/// <summary>
		/// Chooses what to add from the view's SourceView. No SourceView means the main group list:
		/// the group form opens for a new group and the method returns without marking changes. A
		/// fields detail gets a new field value; a warehouses detail gets a warehouse chosen from
		/// those not yet listed. Both paths then mark changes, record the focused group, and focus
		/// the last row's first column with its editor open. Any exception is logged and shown.
		/// </summary>
		private void AddRecord(DevExpress.XtraGrid.Views.Grid.GridView gridView)
		{
			try
			{
				var focusedView = gridView;

				if (focusedView != null)
				{
					ResetFocus();
					var data = focusedView.DataSource;
					var parentView = focusedView.SourceView as GridView;
					if (parentView == null)
					{
						InitForm(null);
						return;
					}
					if (object.ReferenceEquals(parentView, fieldsGridView))
					{
						var collection = data as FieldValueCollection;
						var fieldValue = new FieldValue();
						
						string fieldName = null;
						var parent = focusedView.ParentView as GridView;
						// Takes the first schema field the collection does not hold yet.
						foreach (Warehouse.FieldInfo field in envr.ProductSchema.Fields)
						{
							if(collection.FindByFieldName(field.FieldName) == null)
							{
								fieldName = field.FieldName;
								break;
							}
						}
						// When every schema field is used, a numbered name is generated: with 4
						// entries it tries "field4", then "field5" and so on until one is free
						// (the word itself is translated text).
						if(fieldName == null)
						{
							int tmpIndex = 0;
							do
							{
								fieldName = TR.Translate("BNgcJA-2526", "field") + (collection.Count + tmpIndex).ToString();
								tmpIndex++;
							}
							while (collection.ContainsField(fieldName));
						}
						fieldValue.FieldName = fieldName;
						collection.Add(fieldValue);
					}
					else if (object.ReferenceEquals(parentView, warehousesGridView))
					{
						var whs = data as Warehouse.WarehouseCollection;

						// Lazily lists the environment's warehouses missing from this detail;
						// Count() and ToArray() each enumerate it.
						var freeWhs = envr.Warehouses.Cast<Alnotor.Warehouse.Warehouse>().Where(w => !whs.Contains(w));

						if (freeWhs == null || freeWhs.Count() == 0)
						{
							MessageBox.Show(TR.Translate("BLJSNA-2155", "There are no free warehouses to choose from"));
							return;
						}

						var parent = focusedView.ParentView as GridView;
						WarehouseSelectedForm dialog = new WarehouseSelectedForm(freeWhs.ToArray());
						if (dialog.ShowDialog() != DialogResult.OK)
							return;

						// The warehouse is added only when the parent row is a Warehouse.User,
						// whose WarehouseIdsString is then rebuilt from all ids joined by "|", for
						// example "W1|W2".
						var user = parent.GetRow(parent.FocusedRowHandle) as Warehouse.User;
						if (user != null)
						{
							whs.Add(dialog.Result);
							user.WarehouseIdsString = string.Join("|", whs.Cast<Alnotor.Warehouse.Warehouse>().Select(w => w.Id).ToArray());
						}
					}
					

					// Marks the form dirty and records the focused group, so Save sends it to the
					// host.
					SetChanged();
					if (parentView != null)
						AddFocusedUserToChanged();

					focusedView.RefreshData();
					// The new entry is taken to be the last row, so it is scrolled into view and
					// focused.
					focusedView.MakeRowVisible(focusedView.RowCount - 1, true);
					focusedView.FocusedRowHandle = focusedView.RowCount - 1;
					if (focusedView.Columns.Count > 0)
					{
						focusedView.FocusedColumn = focusedView.Columns[0];
						focusedView.ShowEditor();
					}
					OnExpandedViewChanged(focusedView);
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				MessageBox.Show(this, string.Format(TR.Translate("BLIYwg-1837", "Error adding an entry: {0}"), ex.Message), captionMessage,
				MessageBoxButtons.OK,
				MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Saves users and groups through the host at once. On success every pending list and the
		/// dirty marker are cleared; on failure the form stays marked, so closing still offers to
		/// save.
		/// </summary>
		private void SaveChanged()
		{
			if(envHost.SaveUsersAndGroups())
				SetUnchanged();
			else
				SetChanged();
		}

		/// <summary>
		/// Adds to origCollection and, when the grid shows a separate copy, to that copy too, so
		/// the group appears in the current view without being added twice to one collection; then
		/// saves.
		/// </summary>
		internal void AddUserGroup(UserGroup user)
		{
			origCollection.Add(user);
			if (!object.ReferenceEquals(origCollection, userGroups))
				userGroups.Add(user);

			SaveChanged();
		}

		/// <summary>
		/// The argument is not used; the whole set is saved through the host.
		/// </summary>
		internal void ChangeUserGroup(UserGroup user)
		{
			SaveChanged();
		}

		private void removeButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			RemoveRecord();
		}

		/// <summary>
		/// After confirmation (Cancel is the default), each group is checked and every group that
		/// still has users is reported in its own message and kept. For example, with 5 groups of
		/// which 2 have users, the loop runs from index 4 down to 0 and removes the other 3.
		/// Walking backward keeps the remaining indexes valid. The result is saved and the grid
		/// rebound.
		/// </summary>
		private void removeAllButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (MessageBox.Show(TR.Translate("BLJSPA-2156", "Clear the current list of groups?"), captionMessage,
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
				return;

			try
			{
				List<UserGroup> notRemovedUserGroups = new List<UserGroup>();

				foreach (UserGroup userGroup in userGroups)
				{
					if (!RemoveUserGroup(userGroup))
					{
						MessageBox.Show(this,
								String.Format(
									TR.Translate("BLI-Vw-2079", "There are users in the group: {0}"),
									userGroup.Name), captionMessage, MessageBoxButtons.OK,
								MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
						notRemovedUserGroups.Add(userGroup);
					}
				}

				if (notRemovedUserGroups.Count == 0)
				{
					userGroups.Clear();

				}
				else if (notRemovedUserGroups.Count < userGroups.Count)
				{
					for (int i = userGroups.Count - 1; i > -1; i--)
					{
						UserGroup userGroup = userGroups[i];
						if (!notRemovedUserGroups.Contains(userGroup))
						{
							userGroups.RemoveAt(i);
						}
					}
				}
				
				
				
				
				SaveChanged();

				SetUserGroups(userGroups);
			}
			catch (Exception ex)
			{
				Log.Write(ex);
				this.Cursor = Cursors.Default;
				// Logs the error, restores the cursor and shows the message with the stack trace.
				MessageBox.Show(String.Format(TR.Translate("BLJSQA-2157", "The list of user groups could not be cleared. Error: {0}."), ex.Message + "\r\n" + ex.StackTrace), captionMessage,
						MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void addButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// The target view comes from the Tag set by UpdateButtons or a popup item; a null Tag
			// reaches AddRecord, which then does nothing.
			GridView view = e.Item.Tag as GridView;
			AddRecord(view);
		}

		/// <summary>
		/// Resolves the row through the grid's focused view, not the view raising the event;
		/// returns null when that view is not a GridView or the row is not a UserGroup.
		/// </summary>
		private UserGroup FindUserGroup(CustomColumnDisplayTextEventArgs e)
		{
			var view = this.gridControl.FocusedView as GridView;
			if (view == null)
				return null;

			return view.GetRow(e.RowHandle) as UserGroup;
		}

		/// <summary>
		/// The role and user-count columns have no bound field, so their text is supplied here. The
		/// role comes from roleToAlias by indexer; the count is computed again for each painted
		/// cell and does not use the sort cache.
		/// </summary>
		private void usersView_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column.Name == "groupRoleColumn")
			{
				var userGroup = FindUserGroup(e);
				if (userGroup != null)
					e.DisplayText = roleToAlias[userGroup.Role];
			}
			if(e.Column.Name == this.userCountColumn.Name)
			{
				var userGroup = FindUserGroup(e);
				if (userGroup != null)
				{
					int count = Authorization.Users.OfType<Warehouse.User>().
						Where(u => u.GroupId == userGroup.Id).Count();
					e.DisplayText = count.ToString();
				}
			}
		}

		/// <summary>
		/// Right-aligns the count cells when painted, overriding the left alignment set on the
		/// column in InitializeComponent.
		/// </summary>
		private void userView_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
		{
			if(e.Column.Name == userCountColumn.Name)
			{
				e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			}
		}

		private bool changed;

		/// <summary>
		/// Возвращает признак что форма содержит несохраненные изменения
		/// </summary>
		public bool Changed
		{
			get
			{
				return changed;
			}	  
		}

		/// <summary>
		/// The " *" is added only on the first change, so it is never doubled; the Save button is
		/// shown each time.
		/// </summary>
		private void SetChanged()
		{
			if (!changed)
			{
				changed = true;
				this.Text = this.Text + " *";
			}            
			if (saveButtonItem.Visibility != BarItemVisibility.Always)
				saveButtonItem.Visibility = BarItemVisibility.Always;
        }

		private void usersView_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			// When the Id cell of a group changes and a previous Id is held, that Id is recorded
			// once and the holder cleared. Every cell change then records the focused group and
			// marks the form dirty.
			if ((e.Column.View == usersView) && (e.Column.FieldName == "Id"))
			{
				if ((oldUserId != null) && (oldUserId != string.Empty))
				{
					if(!changedUserIds.Contains(oldUserId))
						changedUserIds.Add(oldUserId);
					oldUserId = "";
				}
			}
			AddFocusedUserToChanged();
			SetChanged();
		}

		string oldUserId;
		/// <summary>
		/// Records the group's current Id when it is not empty and not already listed.
		/// </summary>
		internal void ChangeUserID(UserGroup user)
		{
            string value = user.Id;
            if (value != null && value != string.Empty && !changedUserIds.Contains(value))
                changedUserIds.Add(value);
		}

		private void AddFocusedUserToChanged()
		{
			// Only rows that are `Warehouse.UserGroup` are recorded. Negative handles, such as the
			// new-item row or no focus, are skipped.
			if (usersView.FocusedRowHandle >= 0)
			{
				Warehouse.UserGroup user = usersView.GetRow(usersView.FocusedRowHandle) as Warehouse.UserGroup;
				// The Contains check keeps each group in the list only once.
				if (user != null && !changedUsers.Contains(user))
					changedUsers.Add(user);
				
			}
		}

		/// <summary>
		/// Clears the dirty flag, the filtered flag and all pending lists, and hides Save. TrimEnd
		/// strips every trailing '*' and space, so "List of user groups *" becomes "List of user
		/// groups".
		/// </summary>
		private void SetUnchanged()
		{
			searchFiltered = false;
			changed = false;
			removedUsers.Clear();
			changedUserIds.Clear();
			changedUsers.Clear();
			Text = Text.TrimEnd('*', ' ');
			if (saveButtonItem.Visibility != BarItemVisibility.Never)
				saveButtonItem.Visibility = BarItemVisibility.Never;
		}

		/// <summary>
		/// A focused row handle of -1 leaves the focused view with no focused row before the list
		/// is rebound, rows are deleted or added, or changes are saved.
		/// </summary>
		private void ResetFocus()
		{
			var view = this.gridControl.FocusedView as GridView;

			if (view != null)
			{
				view.FocusedRowHandle = -1;
			}
		}
		private bool ChecGroups()
		{
			var data = new Warehouse.UserGroupCollection();
			if(data.Count > 0)
			{
				SetUserGroups(data);
				searchPanel.SetSearchText(TR.Translate("BLJSTw-2158", "empty warehouses"));
				string warning = TR.Translate("BLJSVg-2159", "Lock up warehouses for users\r\nTo get a complete list of users\r\n, clear the search bar and press ENTER!");
				MessageBox.Show(warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Does nothing without changes and stops when ChecGroups returns false. Otherwise it sends
		/// the changed and removed groups to the host and clears the pending state. On an exception
		/// the error is logged and shown and the changes stay marked; the cursor is restored on
		/// both paths.
		/// </summary>
		private void Save()
		{
			ResetFocus();
			if (changed)
			{
				if (!ChecGroups())
					return;
				try
				{
					this.Cursor = Cursors.WaitCursor;

					envHost.SetUpdateUserGroups(changedUsers, removedUsers);

					SetUnchanged();
				}
				catch (Exception ex)
				{
					Log.Write(ex);
					this.Cursor = Cursors.Default;
					MessageBox.Show(String.Format(TR.Translate("BLJSXg-2160", "Failed to save. Error: {0}."), ex.Message + "\r\n" + ex.StackTrace), captionMessage,
							MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Обнулить данные
		/// </summary>
		public void RefreshUsers()
		{
			ResetFocus();
			if (changed)
			{
				var res = MessageBox.Show(this, TR.Translate("BLIY6g-1847", "The changes will be lost. Update?"), captionMessage,
										  MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No)
					return;
			}
			envHost.RefreshUsers();			
			usersView.FocusedRowHandle = 0;
		}      

		private void saveButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			Save();
		}

		private void refreshButtonItem_ItemClick(object sender, ItemClickEventArgs e)
		{
			// Reloads directly, without the discard prompt that RefreshUsers shows.
			RestoreUserGroups();
		}
		public DevExpress.XtraGrid.Views.Grid.GridView ActiveView
		{
			// Null when the grid has no focused view or it is not a GridView.
			get
			{
				return this.gridControl.FocusedView as GridView;
			}
		}

		/// <summary>
		/// Events from the stored expanded view are ignored; any other view clears it and updates
		/// the buttons for the sender.
		/// </summary>
		private void usersView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			if (!object.ReferenceEquals(sender, expandedView))
			{
				expandedView = null;
				var view = sender as GridView;
				OnExpandedViewChanged(view);
			}
		}

		private void OnExpandedViewChanged(GridView gridView)
		{
			UpdateButtons(gridView);
		}

		/// <summary>
		/// The last view reported by FocusedViewChanged; AddRecord prefers it as the target.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView expandedView;
		
		/// <summary>
		/// The Add button targets the given view and is captioned from its ViewCaption, such as
		/// "Add group" for usersView. The popup menu is rebuilt with one item for that view and one
		/// for each ParentView above it; errors while rebuilding are ignored. The Remove button
		/// follows ActiveView instead of the argument and is disabled when that view has no rows.
		/// </summary>
		private void UpdateButtons(GridView gridView)
		{
			if(gridView == null)
				addButtonItem.Enabled = false;
			else
			{
				addButtonItem.Enabled = true;
				addButtonItem.Hint = addButtonItem.Caption = string.Format(TR.Translate("BLIVzw-1756", "Add {0}"), gridView.ViewCaption);
				addButtonItem.Tag = gridView;
				try
				{
					addPopupMenu.ClearLinks();
					GridView parent = gridView;
					while (parent != null)
					{
						BarButtonItem item = new BarButtonItem(barManager1, parent.ViewCaption);
						item.Tag = parent;
						item.ItemClick += item_ItemClick;
						addPopupMenu.AddItem(item);
						parent = parent.ParentView as GridView;
					}
				}
				catch
				{ }
			}
			if (ActiveView == null)
				removeButtonItem.Enabled = false;
			else
			{
				removeButtonItem.Hint = removeButtonItem.Caption = string.Format(TR.Translate("BLIWAA-1758", "Delete {0}"), ActiveView.ViewCaption);
				removeButtonItem.Enabled = ActiveView.RowCount != 0;
			}
		}


		/// <summary>
		/// Choosing a popup item only retargets and relabels the Add button; nothing is added until
		/// it is clicked.
		/// </summary>
		private void item_ItemClick(object sender, ItemClickEventArgs e)
		{
			GridView view = e.Item.Tag as GridView;
			if (view != null)
			{
				addButtonItem.Hint = addButtonItem.Caption = string.Format(TR.Translate("BLIVzw-1756", "Add {0}"), view.ViewCaption);
				addButtonItem.Tag = view;
			}
		}

		/// <summary>
		/// Remembers the newly focused view, which can be a detail view, and updates the buttons
		/// for it.
		/// </summary>
		private void gridControl_FocusedViewChanged(object sender, ViewFocusEventArgs e)
		{
			expandedView = e.View as GridView;
			OnExpandedViewChanged(expandedView);
		}

		private bool searchFiltered = false;

		private void gridControl_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter in the grid sets the OK result; when the form is shown as a dialog this closes
			// it, and OnClosing then saves pending changes without asking.
			if (e.KeyCode == Keys.Return)
			{
				this.DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Looks up the warehouse name by id in the linked environment; an empty id or an unknown
		/// warehouse gives false with a null name.
		/// </summary>
		private bool FormatWarehouse(string whsId, out string whsName)
		{
			whsName = null;

			if (whsId == null || whsId == string.Empty)
				return false;
			

			var whs = envr.Warehouses.FindById(whsId);
			if (whs == null)
				return false;

			whsName = whs.Name;
			return true;
		}

		private void ShowError(string error)
		{
			MessageBox.Show(error, captionMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Checks against userGroups, the displayed list, and also requires a unique name. The
		/// first failure shows an error and returns false; the group's own current values pass,
		/// since matches are compared by reference; other property names return true.
		/// </summary>
		internal bool ValidateOld(Warehouse.UserGroup User, string propertyName, object newValue, object oldValue)
		{
			if (propertyName == "Id")
			{
				// контроль id             
				string id = newValue as string;
				if (string.IsNullOrEmpty(id))
				{
					ShowError(TR.Translate("BLI2VQ-1961", "The Id must not be empty!"));
					return false;
				}                
				var userGroup = userGroups.FindById(id);
				if (userGroup != null && !object.ReferenceEquals(userGroup, User))
				{
					ShowError(TR.Translate("BLI2Vg-1962", "The ID must be unique!"));
					return false;
				}
			} else
				if (propertyName == "Name")
				{
					// контроль name             
					string name = newValue as string;
					if (name == null || name == string.Empty)
					{
						ShowError(TR.Translate("BLI2UA-1959", "The name should not be empty!"));
						return false;
					}

					var userGroup = userGroups.FindByName(name);
					if (userGroup != null && !object.ReferenceEquals(userGroup, User))
					{
						ShowError(TR.Translate("BLI2UA-1960", "The name must be unique!"));
						return false;
					}
				}
			return true;
		}

		/// <summary>
		/// Like ValidateOld, but Ids are checked against origCollection, names only for being
		/// empty, and "DocumentTypes" requires at least one document type name on the group.
		/// </summary>
		public bool Validate(Warehouse.UserGroup User, string propertyName, object newValue, object oldValue)
		{
			if (propertyName == "Id")
			{
				// контроль id             
				string id = newValue as string;
				if (id == null || id == string.Empty)
				{
					ShowError(TR.Translate("BLJSbQ-2161", "The user group ID must not be empty!"));
					return false;
				}                                
				var userGroup = origCollection.FindById(id);
				if (userGroup != null && !object.ReferenceEquals(userGroup, User))
				{
					ShowError(TR.Translate("BLJSbQ-2162", "The user group ID must be unique!"));
					return false;
				}
			} 
			else if (propertyName == "Name")
			{
				// контроль name             
				string name = newValue as string;
				if (name == null || name == string.Empty)
				{
					ShowError(TR.Translate("BLJSbQ-2163", "The user group name should not be empty!"));
					return false;
				}
			}
			else if (propertyName == "DocumentTypes")
			{
				if (User.DocumentTypeNames.Count == 0)
				{
					ShowError(TR.Translate("BLI2hQ-1966", "The group must have at least one operation!"));
					return false;
				}
			}
			return true;
		}
	}
}
